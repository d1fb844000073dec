using DrasaZa.MonoSingleton;

namespace DrasaZa.Networking
{
    /// <summary>
    /// encryption class for url
    /// </summary>
    public class AlteFenEncryptionSHA256 : AbstractEncryption
    {
        /// <summary>
        /// 字段加密方法
        /// 加密规则：去掉url参数中的‘=’、'&'    eg(password=aaa&v=1) ==> (passwordaaav1)
        ///     passwordaaav1+ABCKey ==> sha256.. ==> encryptionKey
        /// </summary>
        /// <param name="url">待加密的请求地址</param>
        /// <returns>加密后的字段</returns>
        public override string EncryptionURL(string url)
        {
            // 以'?'分隔，获取url后面的参数  **P1
            string[] urlStrings = url.Split('?');

            // 去除"="，"&"，获取连续的字符串，与Key拼接后进行sha256加密
            string pt = (urlStrings.Length > 1 ? urlStrings[1] : string.Empty).Replace("=", string.Empty).Replace("&", string.Empty) + ABCGDM.My.AlteFenKey;
            // Example: "a.com/x?password=aaa&v=1" signs "passwordaaav1" plus the key. The text
            // after a second '?' is dropped, and a URL without '?' signs the key alone.
            string key = GlobalFunctionStatic.SHA256Encrypt(pt);
            return key;
        }
    }
}
