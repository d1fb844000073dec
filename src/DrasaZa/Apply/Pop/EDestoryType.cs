namespace DrasaZa.Apply.Pop
{
    /// <summary>
    /// Closing modes for popups; which ones First and Second close is decided where this is read.
    /// </summary>
    public enum EDestoryType
    {
        None,
        First,
        Second,
        All,
        UserDefined
    }
}
