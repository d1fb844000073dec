using System;

namespace DrasaZa.Networking
{
    [Serializable]
    /// <summary>
    /// 表单类型数据
    /// </summary>
    public class SendBytes
    {
        /// <summary>
        /// 发送的字段名
        /// </summary>
        public string fieldName;
        /// <summary>
        /// 发送的字节数组
        /// </summary>
        public byte[] bytes;
        /// <summary>
        /// 发送的文件名
        /// </summary>
        public string fileName;

        /// <summary>
        /// 构造表单类型数据
        /// </summary>
        /// <param name="fieldName">发送的字段名</param>
        /// <param name="bytes">发送的字节数组</param>
        /// <param name="fileName">发送的文件名</param>
        public SendBytes(string fieldName, byte[] bytes, string fileName)
        {
            // fieldName and fileName name the part in a multipart form upload.
            this.fieldName = fieldName;
            this.bytes = bytes;
            this.fileName = fileName;
        }
    }
}
