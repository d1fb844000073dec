/******************************************************************
*文件名：DbAccess
*描述：数据库连接类
*******************************************************************/


using System.Collections.Generic;
using Mono.Data.Sqlite;
using DrasaZa.MonoSingleton;


namespace DrasaZa.IO
{
    /// <summary>
    /// Builds SQL text by string concatenation and runs it on one SQLite connection. The Create
    /// methods only return strings. Select, Insert, Update and Delete run those strings through
    /// ExecuteQuery and return the live reader. The Read wrappers, and the overloads taking a
    /// callback, open the connection, run, convert or hand over the reader, then close again. Raw
    /// runners need OpenDB before and CloseDB after. Values are wrapped in single quotes after
    /// EscapeValue, while table names, column names and operators are inserted as given.
    /// </summary>
    public class DbAccess
    {
        /// <summary>
        /// 数据库连接对象
        /// </summary>
        private SqliteConnection dbConnection;

        /// <summary>
        /// 数据库命令对象
        /// </summary>
        private SqliteCommand dbCommand;

        /// <summary>
        /// 数据库读取返回
        /// </summary>
        private SqliteDataReader reader;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dataBaseFullPath">完整路径数据库路径</param>
        public DbAccess(string dataBaseFullPath)
        {
            // Uses the Mono.Data.Sqlite connection-string form, so a path of save.db gives
            // URI=file:save.db. The connection is only created here; OpenDB opens it.
            dbConnection = new SqliteConnection("URI=file:" + dataBaseFullPath);
        }

        /// <summary>
        /// 转义字符串值中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeValue(string value)
        {
            // Doubles each single quote so a value stays one SQL string literal: it's becomes
            // it''s. Null stays null, and placed between the callers' quotes it yields '', so a
            // null value is written as empty text rather than SQL NULL.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 打开数据库
        /// </summary>
        public void OpenDB()
        {
            dbConnection.Open();
            Log.My.PostDebug(Log.DebugLevel.Info, "Connected to db,连接数据库成功！");
        }

        /// <summary>
        /// 关闭数据库
        /// </summary>
        public void CloseDB()
        {
            //销毁前一个命令
            if (dbCommand != null)
            {
                // Each field is set to null after disposal, so calling CloseDB twice does not
                // dispose the same object twice.
                dbCommand.Dispose();
            }
            //析构数据库命令对象
            dbCommand = null;

            //销毁前一个读取数据
            if (reader != null)
            {
                reader.Dispose();
            }
            //析构数据库读取对象
            reader =  null;

            //关闭数据库
            if (dbConnection != null)
            {
                // The connection is closed but not disposed, so OpenDB can open it again, as every
                // wrapper does on each call.
                dbConnection.Close();
            } 
            Log.My.PostDebug(Log.DebugLevel.Info, "Disconnected from db.关闭数据库！");
        }

        /// <summary>
        /// 执行查询返回读取
        /// </summary>
        /// <param name="sqlQuery"></param>
        /// <returns></returns>
        public SqliteDataReader ExecuteQuery(string sqlQuery)
        {
            //创建命令对象
            dbCommand = dbConnection.CreateCommand();
            //添加命令
            dbCommand.CommandText = sqlQuery;
            //读取查询结果
            reader = dbCommand.ExecuteReader();
            // ExecuteReader runs any statement, so this one path also serves CREATE, INSERT,
            // UPDATE and DELETE. The command and reader replace any earlier ones in the fields,
            // and the returned reader is usable only until CloseDB disposes it.
            return reader;
        }

        /// <summary>
        /// 将SqliteDataReader转换成List<Dictionary<string , string >>
        /// </summary>
        /// <param name="sqReader">查询得到的中间数据</param>
        /// <returns></returns>
        public List<Dictionary<string, string>> GetDic(SqliteDataReader sqReader)
        {
            List<Dictionary<string, string>> tabReturn = new List<Dictionary<string, string>>();
            // Reads every remaining row, one dictionary per row keyed by column name. A reader
            // with no rows gives an empty list.
            while (sqReader.Read())
            {
                //列数
                int countColumn = sqReader.FieldCount;
                Dictionary<string, string> oneLineReader = new Dictionary<string, string>();
                //每一行
                for (int i = 0; i < countColumn; i++)
                {
                    //获取列名
                    string columnName = sqReader.GetName(i);
                    //获取每一列的值
                    string columnValue = System.Convert.ToString(sqReader.GetValue(i));
                    // A column whose name is null or empty is left out of the row. A SQL NULL
                    // arrives as DBNull, which Convert.ToString turns into an empty string.
                    if (string.IsNullOrEmpty(columnName))
                    {
                        continue;
                    }
                   
                    // Dictionary.Add throws ArgumentException if two result columns share a name.
                    oneLineReader.Add(columnName, columnValue);
                }

                tabReturn.Add(oneLineReader);
            }
            return tabReturn;
        }
        /// <summary>
        /// 拼接Select From
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="showColumnNames"></param>
        /// <returns></returns>
        public string CreateSelectFrom(string tableName,string[] showColumnNames)
        {

            string sqlQueryTemp ;
            // A null or empty column list selects every column. (t, null) gives SELECT *  FROM t,
            // and (t, {a, b}) gives SELECT a, b FROM t.
            if (showColumnNames == null || showColumnNames.Length==0)
            {
                sqlQueryTemp = "SELECT * ";
            }
            else
            {
                 sqlQueryTemp = "SELECT " + showColumnNames[0];
                for (int j = 1; j < showColumnNames.Length; j++)
                {
                    sqlQueryTemp += ", " + showColumnNames[j];
                }
            }
            sqlQueryTemp += " FROM " + tableName;

            return sqlQueryTemp;
        }
        /// <summary>
        /// 拼接Select From percent
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="showColumnNames">显示的列</param>
        /// <param name="percent">百分比 0 - 100</param>
        /// <returns></returns>
        public string CreateSelectFromPercent(string tableName, string[] showColumnNames ,float percent)
        {

            // Emits TOP n PERCENT text, with the float formatted by the current culture. Percent
            // 50 and no columns give SELECT TOP 50 PERCENT *  FROM t.
            string sqlQueryTemp = "SELECT TOP " + percent + " PERCENT ";

            if (showColumnNames == null || showColumnNames.Length == 0)
            {
                sqlQueryTemp += "* ";
            }
            else
            {
                sqlQueryTemp += showColumnNames[0];
                for (int j = 1; j < showColumnNames.Length; j++)
                {
                    sqlQueryTemp += ", " + showColumnNames[j];
                }
            }
            sqlQueryTemp += " FROM " + tableName;

            return sqlQueryTemp;
        }

        /// <summary>
        /// 接受参数，将其中查询信息拼接成string类型
        /// </summary>
        /// <param name="selectWhere"></param>
        /// <returns></returns>
        public string CreateWhere(SelectWhere selectWhere)
        {
            // Returns null when any part is missing; null concatenates as nothing, so the caller's
            // query then has no WHERE. The operation is pasted with no spaces, so (id, =, 7) gives
            // WHERE id='7' , and a word operator such as LIKE must carry its own spaces.
            if (selectWhere == null || string.IsNullOrEmpty(selectWhere.columnName) ||
                selectWhere.columnValue == null || string.IsNullOrEmpty(selectWhere.operation))
            {
                return null;
            }
            string string_where = " WHERE " + selectWhere.columnName + selectWhere.operation +"'"+ EscapeValue(selectWhere.columnValue) +"' ";
            return string_where;
        }

        /// <summary>
        /// 拼接AndOr
        /// </summary>
        /// <param name="selectAndOrs"></param>
        /// <returns></returns>
        public string CreateAndOR(SelectAndOr[] selectAndOrs)
        {
            // Null or empty input returns null, which adds nothing to a query.
            if (selectAndOrs == null || selectAndOrs.Length == 0)
            {
                return null;
            }
            // Starts as null because concatenating onto null yields only the appended text.
            string andOr = null;
            for (int i = 0; i < selectAndOrs.Length; i++)
            {
                // Each condition is prefixed by its andOr enum name. Front opens a parenthesis
                // before it and Back closes one after, so {X, Front, a=1} then {Y, Back, b=2}
                // gives  X (a='1' Y b='2'). Pairing Front with Back is left to the caller.
                andOr += " " + selectAndOrs[i].andOr.ToString() + " ";
                if (selectAndOrs[i].position == PositionEnum.Front)
                {
                    andOr += "(";
                }
                andOr += selectAndOrs[i].columnName + selectAndOrs[i].operation + "'" + EscapeValue(selectAndOrs[i].columnValue) + "'";
                if (selectAndOrs[i].position == PositionEnum.Back)
                {
                    andOr += ")";
                }
            }
            return andOr;
        }

        /// <summary>
        /// 拼接Order By
        /// </summary>
        /// <param name="selectOrderBy"></param>
        /// <returns></returns>
        public string CreateOrderBy(SelectOrderBy selectOrderBy)
        {
            // Returns null when there is nothing to sort by.
            if (selectOrderBy == null || selectOrderBy.columnNames == null || selectOrderBy.columnNames.Length == 0)
            {
                return null;
            }
            string string_OrderBy;
            
            string_OrderBy = " ORDER BY " + selectOrderBy.columnNames[0];
            for (int i = 1; i < selectOrderBy.columnNames.Length; i++)
            {
                string_OrderBy = string_OrderBy + "," + selectOrderBy.columnNames[i];
            }
            // The direction is appended once, after the whole column list. {a, b} gives  ORDER BY
            // a,b followed by the type name, and in SQL that direction applies to b only.
            string_OrderBy = string_OrderBy + " " + selectOrderBy.type.ToString();
            return string_OrderBy;
        }

        /// <summary>
        /// Count(*)
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public string CreateSelectCount(string tableName)
        {
            string string_SelectCount;
            string_SelectCount = "SELECT COUNT(*) FROM " + tableName;
            return string_SelectCount;

        }

        /// <summary>
        /// 拼接插入命令
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="oneLineInfor"></param>
        /// <returns></returns>
        public string CreateInsertInto(string tableName, KeyAndValue[] oneLineInfor)
        {
            // Null returns null; otherwise the array needs at least one entry, since index 0 is
            // read directly. Names and values come out in matching order: {(id, 1), (name, it's)}
            // gives INSERT INTO t (id, name) VALUES ('1','it''s').
            if (oneLineInfor == null)
            {
                return null;
            }
            string string_InsertInto = "INSERT INTO " + tableName + " (" + oneLineInfor[0].columnName;
            for (int i = 1; i < oneLineInfor.Length; i++)
            {
                string_InsertInto = string_InsertInto + ", " + oneLineInfor[i].columnName;
            }
            string_InsertInto = string_InsertInto + ") " + "VALUES ('" + EscapeValue(oneLineInfor[0].columnValue) + "'";
            for (int i = 1; i < oneLineInfor.Length; i++)
            {
                string_InsertInto = string_InsertInto + ",'" + EscapeValue(oneLineInfor[i].columnValue) + "'";
            }

            string_InsertInto += ")";
            return string_InsertInto;
        }

        /// <summary>
        /// 拼接更新命令
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="whereLine"></param>
        /// <param name="updateValues"></param>
        /// <returns></returns>
        public string CreateUpdate(string tableName, SelectWhere whereLine, KeyAndValue[] updateValues)
        {
            // updateValues needs at least one entry. WHERE is added only when whereLine is
            // non-null, and its fields are used as given. A null whereLine updates every row: (t,
            // null, {(hp, 10)}) gives UPDATE t SET hp='10'.
            string string_Update = "UPDATE " + tableName + " SET " + updateValues[0].columnName + "='" + EscapeValue(updateValues[0].columnValue) +"'";
            for (int i = 1;i < updateValues.Length; i++)
            {
                string_Update = string_Update + ", " + updateValues[i].columnName + "='" + EscapeValue(updateValues[i].columnValue) + "'";                                                
            }
            if (whereLine != null)
            {
                string_Update = string_Update + " WHERE " + whereLine.columnName + whereLine.operation + "'" + EscapeValue(whereLine.columnValue) +"'";  
            }
            return string_Update;
            
        }

        /// <summary>
        /// 合成Delete命令
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public string CreateDelete(string tableName)
        {
            string string_Delete;
            
            // Without an appended WHERE this removes every row of the table.
            string_Delete = "DELETE FROM " + tableName ;
            
            
            return string_Delete;

        }

        /// <summary>
        /// 合成删除一个表命令
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public string CreateDeleteTable(string tableName)
        {
            string string_Delete;

            // Removes the table itself along with its data, unlike CreateDelete, which keeps the
            // table.
            string_Delete = "DROP TABLE " + tableName;


            return string_Delete;

        }

        /// <summary>
        /// 创建表命令
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="tableKeyAndType"></param>
        /// <returns></returns>
        public string CreateTableString(string tableName, KeyAndValue[] tableKeyAndType)
        {
            // Each KeyAndValue holds a column name and its type text, written unquoted. {(id,
            // INTEGER), (name, TEXT)} gives CREATE TABLE t (id INTEGER, name TEXT).
            if (tableKeyAndType == null)
            {
                return null;
            }
            string string_CreateTable = "CREATE TABLE " + tableName + " (" + tableKeyAndType[0].columnName + " " + tableKeyAndType[0].columnValue;
            for (int i = 1; i < tableKeyAndType.Length; i++)
            {
                string_CreateTable = string_CreateTable + ", " + tableKeyAndType[i].columnName + " " + tableKeyAndType[i].columnValue;
            }

            string_CreateTable = string_CreateTable + ")";

            return string_CreateTable;
        }

        /// <summary>
        /// 拼接Limit
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public string CreateLimit(int number)
        {
            // The leading space lets the result follow another clause: 5 gives  LIMIT 5.
            string string_Limit = " LIMIT " + number;
            return string_Limit;
        }

        /// <summary>
        /// 创建表
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="tableKeyAndTypes"></param>
        /// <returns></returns>
        public SqliteDataReader CreateTable(string tableName, KeyAndValue[] tableKeyAndTypes)
        {
            string sqlQuery = CreateTableString(tableName, tableKeyAndTypes);
            return ExecuteQuery(sqlQuery);
        }

        /// <summary>
        /// 查询表中数据行数
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public SqliteDataReader SelectCount(string tableName)
        {
            string sqlQuery = "SELECT COUNT(*) FROM " + tableName;
            return ExecuteQuery(sqlQuery);
        }

        /// <summary>
        /// 查询数据库中的所有表
        /// </summary>
        /// <returns></returns>
        public SqliteDataReader SelectTables()
        {
            // sqlite_master lists schema objects; type='table' keeps only tables, sorted by name.
            string sqlQuery = "SELECT name FROM sqlite_master WHERE type='table' ORDER BY name";
            return ExecuteQuery(sqlQuery);
        }

        /// <summary>
        /// 查询数据库中的表名
        /// </summary>
        /// <returns></returns>
        public List<string> SelectTablesList()
        {
            List<string> tables = new List<string>();
            // This local hides the field of the same name but refers to the same reader
            // ExecuteQuery just stored there.
            SqliteDataReader reader = SelectTables();
            while (reader.Read())
            {
                tables.Add(reader.GetValue(0).ToString());
            }          
            return tables;
        }

        /// <summary>
        /// 读取整个数据库
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<Dictionary<string, string>>> Read()
        {
            // Maps each table name to all of its rows as GetDic builds them, opening and closing
            // the connection itself. The ContainsKey check keeps the first entry if a name
            // repeats.
            Dictionary<string, List<Dictionary<string, string>>> tableDic = new Dictionary<string, List<Dictionary<string, string>>>();

            //连接数据库
            OpenDB();          
            //读取表、列
            List<string> tables = SelectTablesList();
            for (int i = 0; i < tables.Count; i++)
            {
                // GetDic drains each reader before the next Select replaces the command and reader
                // fields.
                SqliteDataReader sdr = Select(tables[i]);
                List<Dictionary<string, string>> oneTable = GetDic(sdr);
                if (!tableDic.ContainsKey(tables[i]))
                {
                    tableDic.Add(tables[i], oneTable);
                }
            }
            //关闭数据库连接
            CloseDB();
            return tableDic;
        }

        /// <summary>
        /// 读取表中所有信息
        /// </summary>
        /// <returns></returns>
        public SqliteDataReader Select(string tableName)
        {
            string sqlQuery = CreateSelectFrom(tableName,null);
            return ExecuteQuery(sqlQuery);
        }
        /// <summary>
        /// 封装版读取表
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public  List<Dictionary<string,string>> Read(string tableName)
        {
            // Reads every row of the table and consumes the reader before CloseDB disposes it.
            OpenDB();
            SqliteDataReader sdr = Select(tableName);
            List<Dictionary<string, string>> oneTable = GetDic(sdr);
            CloseDB();
            return oneTable;

        }
        /// <summary>
        /// Select及WHERE
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="columnName">列名</param>
        /// <param name="columnValue">该列中的值</param>
        /// <returns></returns>
        public SqliteDataReader Select(string tableName, string columnName, string columnValue)
        {
            // Always compares with =. An incomplete pair makes CreateWhere return null, so the
            // whole table is selected.
            string sqlQuery = CreateSelectFrom(tableName, null) + CreateWhere(new SelectWhere(columnName, "=", columnValue));
            
            return ExecuteQuery(sqlQuery);
        }

        /// <summary>
        /// 封装版Select，WHERE，=
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="whereLine"></param>
        /// <returns></returns>
        public Dictionary<string,string> Read(string tableName, KeyAndValue whereLine)
        {
            OpenDB();
            SqliteDataReader sdr = Select(tableName, whereLine.columnName, whereLine.columnValue);
            List<Dictionary < string, string >> oneLine = GetDic(sdr);
            CloseDB();
            // Returns only the first matching row, or an empty dictionary when nothing matches.
            return oneLine.Count > 0 ? oneLine[0] : new Dictionary<string, string>();
        }

        /// <summary>
        /// Select,Where,自定义操作符
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="operation"></param>
        /// <param name="columnValue"></param>
        /// <returns></returns>
        public SqliteDataReader Select(string tableName, string columnName, string operation, string columnValue)
        {
            string sqlQuery = CreateSelectFrom(tableName, null) + CreateWhere(new SelectWhere(columnName, operation, columnValue));
            return ExecuteQuery(sqlQuery);
        }

        /// <summary>
        /// 封装版Selete,Where,操作符
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="whereLines"></param>
        /// <returns></returns>
        public List<Dictionary<string,string>> Read(string tableName, SelectWhere whereLines)
        {
            // Unlike the KeyAndValue overload, this keeps every matching row and uses the given
            // operator.
            OpenDB();
            SqliteDataReader sdr = Select(tableName, whereLines.columnName,whereLines.operation, whereLines.columnValue);
            List<Dictionary<string, string>> oneLine = GetDic(sdr);
            CloseDB();
            return oneLine;
        }

        /// <summary>
        /// 封装版读取，WHERE返回一个值
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="whereLine"></param>
        /// <param name="whereColumn"></param>
        /// <returns></returns>
        public string Read(string tableName, KeyAndValue whereLine, string whereColumn)
        {
            OpenDB();
            string sqlQuery = CreateSelectFrom(tableName, new string[] { whereColumn }) + CreateWhere(new SelectWhere(whereLine.columnName, "=", whereLine.columnValue));
            SqliteDataReader sdr = ExecuteQuery(sqlQuery);
            List<Dictionary<string, string>> oneLine = GetDic(sdr);
            CloseDB();
            // Selects only whereColumn and reads it from the first row under that same key.
            // Returns null when no row matches.
            return oneLine.Count > 0 ? oneLine[0][whereColumn] : null;
        }

        /// <summary>
        /// Select，And，OR
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="showColumnNames">显示包含的列</param>
        /// <param name="selectWhere"></param>
        /// <param name="selectAndOrs"></param>
        /// <returns></returns>
        public SqliteDataReader Select(string tableName, string[] showColumnNames, SelectWhere selectWhere, SelectAndOr[] selectAndOrs)
        {
            // Clauses join in the order SELECT, WHERE, then the AND/OR list, so the AND/OR
            // conditions extend the single WHERE condition.
            string sqlQuery = CreateSelectFrom(tableName, showColumnNames) + CreateWhere(selectWhere) + CreateAndOR(selectAndOrs);
            return ExecuteQuery(sqlQuery);
        }
        /// <summary>
        /// 封装版Select,WHERE,AND,OR
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="showColumnNames"></param>
        /// <param name="selectWhere"></param>
        /// <param name="selectAndOrs"></param>
        /// <returns></returns>
        public List<Dictionary<string, string>> Read(string tableName, string[] showColumnNames, SelectWhere selectWhere, SelectAndOr[] selectAndOrs)
        {
            OpenDB();
            SqliteDataReader sdr = Select(tableName, showColumnNames, selectWhere, selectAndOrs);
            List<Dictionary<string, string>> returnTable = GetDic(sdr);
            CloseDB();
            return returnTable;
        }

        /// <summary>
        /// 带排序查询方法
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="orderByType"></param>
        /// <returns></returns>
        public SqliteDataReader Select(string tableName, string columnName, OrderByTypeEnum orderByType)
        {
            // Sorts the whole table by one column in the given direction.
            string sqlQuery = CreateSelectFrom(tableName, null) + CreateOrderBy(new SelectOrderBy(new string[] { columnName }, orderByType));
            return ExecuteQuery(sqlQuery);
        }


        /// <summary>
        /// 插入方法，不支持插入之后填补默认值。
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public SqliteDataReader Insert(string tableName, string[] values)
        {
            // Gives a value for every column in table order, each as a quoted string; values needs
            // at least one entry. {1, it's} gives INSERT INTO t VALUES ('1', 'it''s').
            string sqlQuery = "INSERT INTO " + tableName + " VALUES ('" + EscapeValue(values[0]) + "'";
            for (int i = 1; i < values.Length; i++)
            {
                sqlQuery = sqlQuery + ", '" + EscapeValue(values[i]) + "'";
            }
            sqlQuery += ")";
            return ExecuteQuery(sqlQuery);
        }

        /// <summary>
        /// 封装版Insert
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="values"></param>
        /// <param name="insertEnd">回调</param>
        public void Insert(string tableName, string[] values , System.Action<SqliteDataReader> insertEnd) 
        {
            // The callback gets the reader while the connection is still open. CloseDB disposes
            // the reader right after, so the callback must not keep it.
            OpenDB();
            SqliteDataReader sdr = Insert(tableName, values);
            if (insertEnd != null)
            {
                insertEnd(sdr);
            }
            CloseDB();
        }

        /// <summary>
        /// 插入方法，可以选择性插入某一列，支持插入之后填补默认值。
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="values"></param>
        /// <returns></returns>      
        public SqliteDataReader Insert(string tableName, KeyAndValue[] values)
        {
            string sqlQuery = CreateInsertInto(tableName, values);
            return ExecuteQuery(sqlQuery);
        }

        /// <summary>
        /// 封装版
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="updateValues"></param>
        /// <param name="insertEnd"></param>
        public void Insert(string tableName, KeyAndValue[] updateValues, System.Action<SqliteDataReader> insertEnd)
        {
            OpenDB();
            SqliteDataReader sdr = Insert(tableName,updateValues);
            if (insertEnd != null)
            {
                insertEnd(sdr);
            }
            CloseDB();
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="selectWhere">可选</param>
        /// <param name="updateValues"></param>
        public SqliteDataReader Update(string tableName, SelectWhere selectWhere, KeyAndValue[] updateValues)
        {
                     
            string sqlQuery = CreateUpdate(tableName, selectWhere, updateValues);
            return ExecuteQuery(sqlQuery);
            
        }
        /// <summary>
        /// 封装版Update
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="selectWhere"></param>
        /// <param name="updateValues"></param>
        /// <param name="updateEnd">回调</param>
        public void Updata(string tableName, SelectWhere selectWhere, KeyAndValue[] updateValues,System.Action<SqliteDataReader> updateEnd)
        {
            // Follows the same open, run, callback, close order as the Insert wrappers.
            OpenDB();
            SqliteDataReader sdr =Update(tableName, selectWhere, updateValues);
            if(updateEnd != null)
            {
                updateEnd(sdr);
            }
            CloseDB();
        }
        /// <summary>
        /// 删除Where的某行
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="selectWhere"></param>
        public SqliteDataReader Delete(string tableName, SelectWhere selectWhere)
        {
            // A null or incomplete selectWhere makes CreateWhere return null, leaving DELETE FROM
            // t, which removes every row.
            string sqlQuery = CreateDelete(tableName) + CreateWhere(selectWhere);
            return ExecuteQuery(sqlQuery);
        }
        /// <summary>
        /// 封装版Delete
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="selectWhere"></param>
        /// <param name="deleteEnd">回调</param>
        public void Delete(string tableName, SelectWhere selectWhere , System.Action<SqliteDataReader> deleteEnd)
        {
            OpenDB();
            SqliteDataReader sdr = Delete(tableName, selectWhere);
            if(deleteEnd != null)
            {
                deleteEnd(sdr);
            }
            CloseDB();
        }

        /// <summary>
        /// 删除表中所有行
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public SqliteDataReader Delete(string tableName)
        {
            // Keeps the table but removes all its rows.
            string sqlQuery = CreateDelete(tableName);
            return ExecuteQuery(sqlQuery);
        }
    }
}
