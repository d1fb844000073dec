namespace DrasaZa
{
    /// <summary>
    /// 全局数据基类 (AlteFenGlobalDataStatic derives from it; it holds nothing itself).
    /// </summary>
    public class GlobalDataStatic
    {
    }
}
