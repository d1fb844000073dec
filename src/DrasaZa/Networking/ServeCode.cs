/*
 * Serializable numeric code and message pair for server responses.
 */
using System;

namespace DrasaZa.Networking
{
    /// <summary>
    /// 服务器返回值个数
    /// </summary>
    [Serializable]
    public class ServeCode
    {
        public int code;
        public string msg;
    }
}
