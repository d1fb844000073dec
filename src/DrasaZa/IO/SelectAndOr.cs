/*
 * Describes one extra select condition: the joining word and a position, both given as enums, plus
 * a column, an operator string and a value. Each string is stored as given.
 */
namespace DrasaZa.IO
{
    /// <summary>
    /// 选择语句中的And和Or，适用于一刀TableAction
    /// </summary>
    public class SelectAndOr
    {
        public AndOrEnum andOr;
        public PositionEnum position;
        public string columnName;
        public string operation;
        public string columnValue;

        public SelectAndOr(AndOrEnum andOr, PositionEnum position, string columnName, string operation, string columnValue)
        {
            this.andOr = andOr;
            this.position = position;
            this.columnName = columnName;
            this.operation = operation;
            this.columnValue = columnValue;
        }
    }
}
