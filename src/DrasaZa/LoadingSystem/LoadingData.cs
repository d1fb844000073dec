namespace DrasaZa.LoadingSystem
{
    /// <summary>
    /// 载入页面的数据类
    /// </summary>
    public class LoadingData
    {
        /// <summary>
        /// 前一个页面ID
        /// </summary>
        public int lastID;
        /// <summary>
        /// 当前页面ID
        /// </summary>
        public int currentID;
        /// <summary>
        /// 下一个页面ID
        /// </summary>
        public int nextID;
        /// <summary>
        /// 当前主要场景的名称
        /// </summary>
        public string currentMainSceneName;
        /// <summary>
        /// 当前公用场景的名称
        /// </summary>
        public string currentCommonSceneName;
        /// <summary>
        /// 当前Loading场景名称
        /// </summary>
        public string currentLoadingSceneName;

        /// <summary>
        /// 载入页面的数据类
        /// </summary>
        public LoadingData()
        {
            // -1 means no page yet; valid IDs are zero or more.
            lastID = -1;
            currentID = -1;
            nextID = -1;
        }

        /// <summary>
        /// 初始化场景的数据
        /// </summary>
        /// <param name="currentMainSceneName">当前主要场景的名称</param>
        /// <param name="currentCommonSceneName">当前公用场景的名称</param>
        /// <param name="currentLoadingSceneName">当前Loading场景名称</param>
        public LoadingData(string currentMainSceneName, string currentCommonSceneName, string currentLoadingSceneName) : this()
        {
            this.currentMainSceneName = currentMainSceneName;
            this.currentCommonSceneName = currentCommonSceneName;
            this.currentLoadingSceneName = currentLoadingSceneName;
        }
    }
}
