/*
 * Posts the sendDic entries as one XML document. Each non-null value is wrapped in a CDATA element
 * named after its key, inside an <xml> root. An optional <sign> element, computed over the URL
 * with the pairs appended, is added last. The document is sent as a single UTF-8 binary form part
 * named "xml" to that same URL, which is also written back through ref.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace DrasaZa.Networking
{
    /// <summary>
    /// 发送通过Post的XML格式到指定的URL
    /// 改类未经Json类测试过,请慎重使用
    /// </summary>
    public class PostXML : AbstractCreateWebRequest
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
                // Unlike PostJson, the request is sent to this URL with the query on it.
                sendPath = sendPath + "?" + sendPost;
            }
            WWWForm form = new WWWForm();
            string xmlString = null;
            if ( sendDic != null )
            {
                foreach ( var postkey in sendDic )
                {
                    if ( postkey.Value != null )
                    {
                        // Entries with null values are left out of the XML but stay in the query
                        // string above; appending to the initial null starts from an empty string,
                        // so {a:"1"} gives "<a><![CDATA[1]]></a>".
                        xmlString += "<" + postkey.Key + ">" + "<![CDATA[" + postkey.Value + "]]>" + "</" + postkey.Key + ">";
                    }
                }
            }
            // 此处由签名算法获得sign这个字符串，添加进去
            if ( func != null )
            {
                string sign = func( sendPath );
                // The sign is written as plain element text, without CDATA.
                xmlString = xmlString + "<sign>" + sign + "</sign>";
            }

            // With no entries and no signer, the body is just "<xml></xml>".
            string postString = "<xml>" + xmlString + "</xml>";
            form.AddBinaryData( "xml" , System.Text.Encoding.UTF8.GetBytes( postString ) );

            UnityWebRequest result = UnityWebRequest.Post( sendPath , form );
            return result;
        }
    }
}
