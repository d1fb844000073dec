using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace DrasaZa.Networking
{
    /// <summary>
    /// 创建Web请求抽象类
    /// 实现创建Web请求的方法
    /// </summary>
    public abstract class AbstractCreateWebRequest
    {
        /// <summary>
        /// 创建Web请求
        /// 创建Web请求的方法
        /// </summary>
        /// <param name="sendPath">发送的路径 , 如果此类需要修改URL 这个变量就应该通过引用来实现</param>
        /// <param name="sendDic">需要发送的Post数据</param>
        /// <param name="sendBytesList">需要发送的Post数据中的包含的二进制数据</param>
        /// <param name="encryption">加密方法</param>
        /// <returns>UnityWebRequest</returns>
        public abstract UnityWebRequest CreateWebRequest<T>(ref string sendPath , IDictionary<string , string> sendDic , List<SendBytes> sendBytesList , System.Func<string , string> encryption) where T : class;
    }
}
