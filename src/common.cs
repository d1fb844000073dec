/// <summary>
/// 错误返回值公共json方法
/// </summary>
public class common  {

    /// <summary>
    /// Standalone error envelope with a string data field; it is not an AbstractData.
    /// </summary>
    public int code;
    public string msg;
    public string data;

}
