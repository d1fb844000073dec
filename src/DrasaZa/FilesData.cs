/*
 * Serializable container holding a list of FileData with a version and path. The list is created
 * on construction, so it is not null on a new instance.
 */
using System;
using System.Collections.Generic;

namespace DrasaZa
{
    [Serializable]
    /// <summary>
    /// 序列化一个文件的数据类FileData.cs
    /// </summary>
    public class FilesData
    {
        public string jsonPathInJson;
        public string fileVersion;
        public List<FileData> fileDataList = new List<FileData>();
    }
}
