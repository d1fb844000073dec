using UnityEngine;
using DrasaZa;

/// <summary>
/// 点赞接口回调 : 正式/绘本点赞
/// </summary>
public class Add{

    /// <summary>
    /// Not derived from AbstractData, so it cannot be passed where that base type is expected.
    /// </summary>
    public int code;
    public string msg;
    public int data;
}
