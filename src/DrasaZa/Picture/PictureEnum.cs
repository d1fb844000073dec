namespace DrasaZa.Picture
{
    /// <summary>
    /// 当前触摸手指数
    /// </summary>
    public enum CurrentFingerNumber
    {
        None,
        Singel,
        Double
    }

    /// <summary>
    /// 绘本显示模式
    /// </summary>
    public enum DisplayMode
    {
        Common,
        FullScreen
    }

    /// <summary>
    /// 资源获取类型
    /// </summary>
    public enum GetterEnum
    {
        GradeAndPK
    }
}
