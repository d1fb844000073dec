/*
 * One where condition: a column, an operator string and a value. All three are kept as given and
 * joined by nothing else in this class.
 */
namespace DrasaZa.IO
{
    /// <summary>
    /// 选择语句中的Where，适用于一刀TableAction
    /// </summary>
    public class SelectWhere
    {
        public string columnName;
        public string operation;
        public string columnValue;

        public SelectWhere(string columnName, string operation, string columnValue)
        {
            this.columnName = columnName;
            this.operation = operation;
            this.columnValue = columnValue;
        }
    }
}
