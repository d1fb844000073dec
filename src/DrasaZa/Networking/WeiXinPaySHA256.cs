/*
 * Signs a URL's query. It takes the text between the first and second "?", appends "&key=" plus
 * the API key held by the GDM singleton, and returns GlobalFunctionStatic.HashString of that text.
 */
using UnityEngine;
using DrasaZa.MonoSingleton;

namespace DrasaZa.Networking
{
    /// <summary>
    /// 微信支付加密部分
    /// </summary>
    public class WeiXinPaySHA256 : AbstractEncryption
    {
        public override string EncryptionURL( string url )
        {
            string[] splited = url.Split( '?' );
            // A URL without "?" splits into one element, so splited[1] throws
            // IndexOutOfRangeException.
            string newData = splited[ 1 ] + "&key=" + MonoSingletonDontDestroy<GDM>.My.WeiXinPayAPIKey;
            //便利签名算法
            string result = GlobalFunctionStatic.HashString( newData );

            return result;
        }
    }
}
