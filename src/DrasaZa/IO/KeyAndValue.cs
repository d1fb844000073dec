/*
 * Pairs a column name with its value, both as strings stored exactly as given without any checks.
 */
namespace DrasaZa.IO
{
    /// <summary>
    /// 键和值，适用于一刀TableAction
    /// </summary>
    public class KeyAndValue
    {
        public string columnName;
        public string columnValue;

        public KeyAndValue(string columnName, string columnValue)
        {
            this.columnName = columnName;
            this.columnValue = columnValue;
        }
    }
}
