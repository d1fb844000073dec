/*
 * Builds a multipart form POST. sendDic entries become text fields, sendBytesList entries become
 * binary parts, and an optional sign becomes a field too, all sent to the unmodified URL. The sign
 * is computed over a URL whose query lists the pairs in input order. The sendPath handed back
 * through ref is rebuilt from the same pairs sorted by key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace DrasaZa.Networking
{
    /// <summary>
    /// 发送通过Post的JSON格式到指定的URL
    /// </summary>
    public class PostJson : AbstractCreateWebRequest
    {
        /// <summary>
        /// 创建Web请求
        /// 创建Web请求的方法
        /// </summary>
        /// <param name="sendPath"></param>
        /// <param name="sendDic"></param>
        /// <param name="sendBytesList"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public override UnityWebRequest CreateWebRequest<T>( ref string sendPath , IDictionary<string , string> sendDic = null , List<SendBytes> sendBytesList = null , System.Func<string , string> func = null )
        {
            // The caller's URL is kept here because sendPath is rewritten twice before the request
            // is built.
            string urlString = sendPath;
            // 避免不能删除key重复时的报错
            SortedDictionary<string , string> postDictionary = new SortedDictionary<string , string>();
            string sendPost = null;
            if ( sendDic != null )
            {
                foreach ( var postkey in sendDic )
                {
                    postDictionary.Add( postkey.Key , postkey.Value );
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
            if ( sendBytesList != null )
            {
                foreach ( var sendBytes in sendBytesList )
                {
                    postDictionary.Add( sendBytes.fieldName , sendBytes.bytes.ToString() );
                    if ( sendPost == null )
                    {
                        sendPost = sendBytes.fieldName + "=" + sendBytes.bytes;
                    }
                    else
                    {
                        sendPost += "&" + sendBytes.fieldName + "=" + sendBytes.bytes;
                    }
                }
            }
            if ( sendPost != null )
            {
                // This interim URL, in input order, is what func signs; for {b:2, a:1} on "u" the
                // signer sees "u?b=2&a=1".
                sendPath = sendPath + "?" + sendPost;
            }
            WWWForm form = new WWWForm();
            if ( sendDic != null )
            {
                foreach ( var postkey in sendDic )
                {
                    form.AddField( postkey.Key , postkey.Value );
                }
            }
            if ( sendBytesList != null )
            {
                foreach ( var sendBytes in sendBytesList )
                {
                    form.AddBinaryData( sendBytes.fieldName , sendBytes.bytes );
                }
            }
            // 此处由签名算法获得sign这个字符串，添加进去
            if ( func != null )
            {
                // The same sign is added both to the posted form and to the sorted set used for
                // the returned URL.
                string sign = func( sendPath );
                postDictionary.Add( "sign" , sign );
                form.AddField( "sign" , sign );
            }
            string signString = null;
            foreach ( var post in postDictionary )
            {
                if ( signString == null )
                {
                    signString = post.Key + "=" + post.Value;
                }
                else
                {
                    signString += "&" + post.Key + "=" + post.Value;
                }
            }
            // Continuing the example, with sign S the caller gets back "u?a=1&b=2&sign=S"; with no
            // pairs and no signer, signString stays null and the result is "u?".
            sendPath = urlString + "?" + signString;
            // The request goes to the URL without a query, so the parameters travel only in the
            // form body.
            UnityWebRequest result = UnityWebRequest.Post( urlString , form );
            return result;
        }
    }
}
