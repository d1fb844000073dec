/*
 * A list of columns with a single sort direction shared by all of them. The array reference is
 * stored, not copied.
 */
namespace DrasaZa.IO
{
    /// <summary>
    /// 选择语句中的Order By，适用于一刀TableAction
    /// </summary>
    public class SelectOrderBy
    {
        public string[] columnNames;
        public OrderByTypeEnum type;

        public SelectOrderBy(string[] columnNames, OrderByTypeEnum type)
        {
            this.columnNames = columnNames;
            this.type = type;
        }
    }
}
