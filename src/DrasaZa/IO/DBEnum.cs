using UnityEngine;

namespace DrasaZa.IO
{
    /// <summary>
    /// 连接字段
    /// </summary>
    public enum PositionEnum
    {
        /// <summary>
        /// Integer order matters if values are persisted; append only.
        /// </summary>
        Front,
        Mid,
        Back
    }

    /// <summary>
    /// 字段类型
    /// </summary>
    public enum AndOrEnum
    {
        /// <summary>
        /// Member names match the SQL keywords in the same case.
        /// </summary>
        AND,
        OR
    }

    /// <summary>
    /// 排序方式
    /// </summary>
    public enum OrderByTypeEnum
    {
        /// <summary>
        /// Default is ASC, the zero value.
        /// </summary>
        ASC,
        DESC
    }
}
