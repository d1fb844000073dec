namespace DrasaZa.AudioSystem
{
    /// <summary>
    /// Normal plays once and stops; the other three keep playing until stopped.
    /// </summary>
    public enum PlayType
    {
        Normal,//播放一遍
        SingleLoop,//单曲循环
        AllLoop,//全部循环
        Random,//随机播放
    }
}
