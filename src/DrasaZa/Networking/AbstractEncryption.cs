using UnityEngine;

namespace DrasaZa.Networking
{
    /// <summary>
    /// 发送请求时的加密步骤，用于鉴权
    /// 具体加密算法参考改类
    /// </summary>
    public abstract class AbstractEncryption
    {
        /// <summary>
        /// 加密URL函数
        /// </summary>
        /// <returns></returns>
        public abstract string EncryptionURL( string url );
    }
}
