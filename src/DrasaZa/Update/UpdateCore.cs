namespace DrasaZa.Update
{
    public class UpdateCore
    {
        /// <summary>
        /// 获得URL的资源情况
        /// </summary>
        public void GetURLAssetsInfo()
        {

        }

        /// <summary>
        /// 获得本地的资源情况
        /// </summary>
        public void GetLocalAssetsInfo()
        {

        }

        /// <summary>
        /// 获得需要更新的资源情况
        /// </summary>
        public void GetNeedUpdateAssetsInfo()
        {

        }

        /// <summary>
        /// 获得缓存的资源情况
        /// </summary>
        public void GetCacheAssetsInfo()
        {

        }
    }
}
