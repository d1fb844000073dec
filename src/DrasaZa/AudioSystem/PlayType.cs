namespace DrasaZa.AudioSystem
{
    /// <summary>
    /// Normal plays once and stops; Down plays the queue through once; the others keep playing
    /// until stopped.
    /// </summary>
    public enum PlayType
    {
        Normal,//播放一遍
        SingleLoop,//单曲循环
        AllLoop,//全部循环
        Random,//随机播放
        Down,//顺序播放一遍
        Repeat,//重复播放
    }
}
