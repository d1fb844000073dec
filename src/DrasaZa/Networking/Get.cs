/*
 * Builds a GET request. It joins sendDic into key=value pairs after "?", optionally appends a sign
 * computed over the full URL, and writes the final URL back to the caller through ref.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace DrasaZa.Networking
{
    /// <summary>
    /// 获取数据
    /// 默认的通过Get获取数据的形式
    /// 如果还有的方式，可以继承这个类，然后修改Load类代码
    /// </summary>
    public class Get : AbstractCreateWebRequest
    {
        /// <summary>
        /// 创建Web请求
        /// 创建Web请求的方法
        /// </summary>
        /// <param name="sendPath"></param>
        /// <param name="sendDic"></param>
        /// <param name="sendBytesList"></param>
        /// <param name="encryption"></param>
        /// <returns></returns>
        public override UnityWebRequest CreateWebRequest<T>( ref string sendPath , IDictionary<string , string> sendDic , List<SendBytes> sendBytesList , System.Func<string , string> encryption )
        {
            string sendPost = null;
            if ( sendDic != null )
            {
                foreach ( var postkey in sendDic )
                {
                    if ( sendPost == null )
                    {
                        sendPost = postkey.Key + "=" + postkey.Value;
                    }
                    else
                    {
                        sendPost += "&" + postkey.Key + "=" + postkey.Value;
                    }
                }
            }
            if ( sendPost != null )
            {
                sendPath = sendPath + "?" + sendPost;
            }
            if ( encryption != null )
            {
                // 加密函数使用的是全URL
                var sign = encryption( sendPath );
                if ( sendPath.Contains( "?" ) )
                {
                    sendPath = sendPath + "&" + "sign" + "=" + sign;
                }
                else
                {
                    sendPath = sendPath + "?" + "sign" + "=" + sign;
                }
            }
            return UnityWebRequest.Get( sendPath );
        }
    }
}
