/// <summary>
/// 跟卡接口返回的json -> c#
/// </summary>
public class Add_Word  {

    /// <summary>
    /// Same envelope shape as AbstractData but standalone, with data read as a plain string.
    /// </summary>
    public int code;
    public string msg;
    public string data;
}
