namespace DrasaZa
{
    /// <summary>
    /// 对象类型
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// Values run from zero in this order; add new kinds only at the end.
        /// </summary>
        DB,//数据库
        Net,//网络模块
        GameObjectSign,//对象数据库
        AudioPlayerSign,//声音播放器数据库
        Touch,//触碰数据库
    }
}
