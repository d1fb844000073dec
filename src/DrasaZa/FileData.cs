using System;

namespace DrasaZa
{
    [Serializable]
    /// <summary>
    /// 单个文件的数据类
    /// </summary>
    public class FileData
    {
        /// <summary>
        /// 文件主要的键值
        /// </summary>
        public string fileMainKey;
        /// <summary>
        /// 文件的版本
        /// </summary>
        public string fileVersion;
        /// <summary>
        /// 文件的路径
        /// </summary>
        public string directoryPath;
        /// <summary>
        /// 文件的HashCode
        /// </summary>
        public string HashCode;
        /// <summary>
        /// 文件的大小，单位MB
        /// </summary>
        public float size;
        /// <summary>
        /// 文件的类型
        /// </summary>
        public string fileType;

        /// <summary>
        /// size is not set here and stays 0 until assigned later.
        /// </summary>
        public FileData(string fileMainKey, string fileVersion, string directoryPath, string HashCode, string fileType)
        {
            // fileMainKey identifies the entry within the FilesData list.
            this.fileMainKey = fileMainKey;
            this.fileVersion = fileVersion;
            this.directoryPath = directoryPath;
            this.HashCode = HashCode;
            this.fileType = fileType;
        }
    }
}
