using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace CCD.DAL
{
    /// <summary>
    /// Helper class for executing commands and stored procedures against the database
    /// </summary>
    public class DBOperation
    {
        /// <summary>
        /// These fields are shared by every call on the instance, so one DBOperation must not run
        /// two commands at once; each call overwrites sqlconn.
        /// </summary>
        private SqlConnection sqlconn;
        private SqlCommand sqlcmd;
        private SqlDataAdapter sqladpt;

        /// <summary>
        /// Method to exceute Store procedure for DML operations
        /// </summary>
        /// <param name="spName">Name of the Store Procedure</param>
        /// <param name="arguments">Hash table of Stored procedure parameters</param>
        /// <param name="intvar">to overload method, assign to 1 </param>
        public void ExecuteStoredProcedureForDML(string spName, ref Hashtable arguments, int intvar)
        {
            int count = 0;
            DBOperation dbo = new DBOperation(STRCONN);
            SqlCommand command = new SqlCommand();
            command.CommandText = spName;

            //pass arguments
            AddParametersToCommand(command, arguments, 1);
            command.CommandType = CommandType.StoredProcedure;

            //Execute the command
            count = dbo.ExecuteNonQuery(command);
            // Must run after execution, because output parameter values exist only once the
            // command has completed.
            GetValueOfOutPutParameter(ref arguments, command.Parameters);
        }

        /// <summary>
        /// Gets the output parametr value and sets it to output sql variable
        /// </summary>
        /// <param name="arguments">Hashtable passed in the SP</param>
        /// <param name="paramColl">parameter collection from sp</param>
        public void GetValueOfOutPutParameter(ref Hashtable arguments, SqlParameterCollection paramColl)
        {
            if ((arguments != null) && (arguments.Count > 0))
            {
                int i = 0;
                foreach (DictionaryEntry de in arguments)
                {
                    // Matched by type name, so a different class that happens to be named
                    // OutputSqlVar would also match.
                    if (de.Value.GetType().Name.Equals("OutputSqlVar"))
                    {
                        OutputSqlVar oSqlVar = de.Value as OutputSqlVar;
                        // A DBNull output becomes an empty string through ToString.
                        oSqlVar.outputValue = paramColl[i].Value.ToString();
                        break;
                    }
                    i = i + 1;
                }
            }

        }
        private string StrConn = null;

        /// <summary>
        /// Creates a new instance of  <see cref="DBOperation" />.
        /// </summary>
        public DBOperation(string ConnectionString)
        {
            STRCONN = ConnectionString;
        }



        /// <summary>
        /// Executes the command and fills the datatable with its result
        /// </summary>
        public void ExecuteCmd(SqlCommand cmd, ref DataTable dtToFill, ref bool Success, ref int RowsAffected)
        {
            try
            {
                RowsAffected = 0;
                dtToFill = Execute(cmd);
                // RowsAffected counts the rows returned, not rows changed by the server. An empty
                // result leaves it at 0.
                if (dtToFill.Rows.Count > 0)
                {
                    RowsAffected = dtToFill.Rows.Count;
                }

                Success = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string STRCONN
        {
            set
            { StrConn = value; }
            get
            {
                return StrConn;
            }
        }
        /// <summary>
        /// Method for the executing SQL direct command
        /// </summary>
        /// <param name="parsqlcmd">SqlCommand which has to be executed</param>
        /// <returns>returns datatable containng the data given by SqlCommand's query</returns>
        public DataTable Execute(SqlCommand parsqlcmd)
        {
            // The caller's command keeps a reference to the connection after it is closed here.
            DataTable dtbl = new DataTable();

            try
            {
                //create the connection, command and adapter objects
                sqlconn = new SqlConnection(STRCONN);
                sqladpt = new SqlDataAdapter();

                //connect to database
                sqlconn.Open();
                parsqlcmd.Connection = sqlconn;

                //fill datatable object with result after command execution
                sqladpt.SelectCommand = parsqlcmd;
                // Fill returns an empty table, not null, when the query yields no rows.
                sqladpt.Fill(dtbl);
                return dtbl;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // If the SqlConnection constructor throws, sqlconn still holds the previous call's
                // connection, or null on first use, and this check acts on that.
                if (sqlconn.State == ConnectionState.Open)
                {
                    //close the connection
                    sqlconn.Close();
                }
            }
        }

        /// <summary>
        /// Method for the executing SQL direct command
        /// </summary>
        /// <param name="parsqlcmd">SqlCommand which has to be executed</param>
        /// <returns>returns dataset containng the data given by SqlCommand's query</returns>
        public DataSet ExecuteDS(SqlCommand parsqlcmd)
        {
            DataSet ds = new DataSet();
            try
            {
                //create the connection, command and adapter objects
                sqlconn = new SqlConnection(STRCONN);
                sqladpt = new SqlDataAdapter();

                //connect to database
                sqlconn.Open();
                parsqlcmd.Connection = sqlconn;

                //fill dataset object with result after command execution
                sqladpt.SelectCommand = parsqlcmd;
                // Each result set of the command becomes its own table in the DataSet, in order.
                sqladpt.Fill(ds);
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sqlconn.State == ConnectionState.Open)
                {
                    //close the connection
                    sqlconn.Close();
                }
            }
        }

        /// <summary>
        /// To get the dataset by stored procedure name
        /// </summary>
        /// <param name="spName"></param>
        /// <param name="arguments"></param>
        /// <returns></returns>
        public DataSet GetDataSetByStoredProcedureCall(string spName, Hashtable arguments)
        {
            DataSet ds = new DataSet();
            SqlCommand command = new SqlCommand();
            SqlDataAdapter sqlAdpt = new SqlDataAdapter();
            command.CommandText = spName;

            //pass arguments
            AddParametersToCommand(command, arguments);

            command.CommandType = CommandType.StoredProcedure;
            // The connection is never opened here; Fill opens and closes it itself when it finds
            // it closed.
            command.Connection = new SqlConnection(STRCONN);

            //fill the data adapter
            sqlAdpt.SelectCommand = command;
            sqlAdpt.Fill(ds);
            return ds;
        }

        /// <summary>
        /// Method for the executing SQL direct command
        /// </summary>
        /// <param name="strQuery">query which has to be executed</param>
        /// <returns>returns datatable containng the data given by the query</returns>
        public DataTable Execute(string strQuery)
        {
            DataTable dtbl = new DataTable();
            try
            {
                //create the connection, command and adapter objects
                sqlconn = new SqlConnection(STRCONN);
                sqladpt = new SqlDataAdapter();
                sqlcmd = new SqlCommand();

                //connect to database
                sqlconn.Open();
                sqlcmd.Connection = sqlconn;
                sqlcmd.CommandText = strQuery;
                sqlcmd.CommandType = CommandType.Text;

                //fill datatable object with result after command execution
                sqladpt.SelectCommand = sqlcmd;
                sqladpt.Fill(dtbl);
                return dtbl;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sqlconn.State == ConnectionState.Open)
                {
                    //close the connection
                    sqlconn.Close();
                }
            }
        }

        /// <summary>
        /// Method to get the count of effective rows
        /// </summary>       
        /// <param name="sqlcmd">SQL Command to be executed</param>
        /// <param name="sqltrans">transaction to run the command in, or null</param>
        /// <returns>returns integer no of rowsn affected</returns>
        public Int32 ExecuteNonQuery(SqlCommand sqlcmd, SqlTransaction sqltrans)
        {
            Int32 intCount = 0;
            try
            {
                //create the connection, command and adapter objects
                if (sqltrans == null)
                {
                    sqlconn = new SqlConnection(STRCONN);
                    sqlconn.Open();
                    sqlcmd.Connection = sqlconn;
                }
                else
                {
                    sqlcmd.Transaction = sqltrans;
                    sqlcmd.Connection = sqltrans.Connection;
                }

                // SQL Server returns -1 for statements that report no row count, such as when
                // NOCOUNT is on.
                intCount = sqlcmd.ExecuteNonQuery();

                //If count is negative for ex.-1,-2 etc set it to 0 
                if (intCount < 0)
                {
                    intCount = 0;
                }
                return intCount;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // With a transaction, the connection belongs to the caller and is left open for
                // later commands.
                if (sqltrans == null)
                {
                    if (sqlconn.State == ConnectionState.Open)
                    {
                        //close the connection
                        sqlconn.Close();

                    }
                }
            }
        }

        /// <summary>
        /// Method to get the scalar result as integer
        /// </summary>       
        /// <param name="sqlcmd">SQL Command to be executed</param>
        /// <param name="sqltrans">transaction to run the command in, or null</param>
        /// <returns>returns the scalar result as integer, 0 if negative</returns>
        public Int32 ExecuteScalar(SqlCommand sqlcmd, SqlTransaction sqltrans)
        {
            Int32 intCount = 0;
            try
            {
                //create the connection, command and adapter objects
                if (sqltrans == null)
                {
                    sqlconn = new SqlConnection(STRCONN);
                    sqlconn.Open();
                    sqlcmd.Connection = sqlconn;
                }
                else
                {
                    sqlcmd.Transaction = sqltrans;
                    sqlcmd.Connection = sqltrans.Connection;
                }

                // A null or DBNull scalar converts to 0, and a non-numeric one throws
                // FormatException.
                intCount = Convert.ToInt32(sqlcmd.ExecuteScalar());

                //If count is negative for ex.-1,-2 etc set it to 0 
                if (intCount < 0)
                {
                    intCount = 0;
                }
                return intCount;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sqltrans == null)
                {
                    if (sqlconn.State == ConnectionState.Open)
                    {
                        //close the connection
                        sqlconn.Close();

                    }
                }
            }
        }

        /// <summary>
        /// Method to get the scalar result as string
        /// </summary>       
        /// <param name="sqlcmd">SQL Command to be executed</param>
        /// <param name="sqltrans">transaction to run the command in, or null</param>
        /// <returns>returns the scalar result as string</returns>
        public string ExecuteScalar_String(SqlCommand sqlcmd, SqlTransaction sqltrans)
        {
            string retString = "";
            try
            {
                //create the connection, command and adapter objects
                if (sqltrans == null)
                {

                    sqlconn = new SqlConnection(STRCONN);
                    sqlconn.Open();
                    sqlcmd.Connection = sqlconn;

                }
                else
                {
                    sqlcmd.Transaction = sqltrans;
                    sqlcmd.Connection = sqltrans.Connection;
                }

                // Convert.ToString turns both null and DBNull into an empty string.
                retString = Convert.ToString(sqlcmd.ExecuteScalar());
                if (retString == "")
                {
                    retString = "";
                }

                return retString;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sqltrans == null)
                {
                    if (sqlconn.State == ConnectionState.Open)
                    {
                        //close the connection
                        sqlconn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Method overriden to get count of effecive rows
        /// </summary>
        /// <param name="sqlcmd">SQL Command to be executed</param>      
        /// <returns>returns interger count of effective rows</returns>
        public Int32 ExecuteNonQuery(SqlCommand sqlcmd)
        {
            Int32 intCount = 0;
            try
            {
                //create the connection, command and adapter objects
                sqlconn = new SqlConnection(STRCONN);
                sqlconn.Open();
                sqlcmd.Connection = sqlconn;

                //execute command and retrieve row count
                intCount = sqlcmd.ExecuteNonQuery();

                //If count is negative for ex.-1,-2 etc set it to 0
                if (intCount < 0)
                {
                    intCount = 0;
                }

                return intCount;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sqlconn.State == ConnectionState.Open)
                {
                    //close the connection
                    sqlconn.Close();
                }
            }
        }

        /// <summary>
        /// to execute the query and return the scalar e.g. highest id etc
        /// </summary>
        /// <param name="sqlcmd"></param>
        /// <returns></returns>
        public Object ExecuteScalar(SqlCommand sqlcmd)
        {
            try
            {
                //create the connection, command and adapter objects
                sqlconn = new SqlConnection(STRCONN);
                sqlconn.Open();
                sqlcmd.Connection = sqlconn;

                //execute command and retrieve row count
                Object obj = sqlcmd.ExecuteScalar();
                // DBNull is replaced with an empty string; a null from an empty result set is
                // returned as null.
                if (obj == DBNull.Value)
                {
                    obj = "";
                }
                return obj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sqlconn.State == ConnectionState.Open)
                {
                    //close the connection
                    sqlconn.Close();
                }
            }
        }

        /// <summary>
        /// Generates a Where clause to filter out deleted and nonactive records from the table referenced  
        /// </summary>
        /// <param name="tableName">Name of the table for which filter has to be appended.</param>
        /// <returns></returns>
        public string HIIDDEN_0_AND_ACTIVE_1(string tableName)
        {
            return tableName + ".Hidden='False' AND " + tableName + ".Active = 'True'";
        }

        /// <summary>
        /// creates hashtable from specified columns
        /// </summary>
        /// <param name="keys">name of the columns</param>
        /// <param name="values">value for the columns</param>        
        /// <returns>returns hashtable containing key value pair</returns>
        public Hashtable CreateHashTable(string[] keys, ArrayList values)
        {
            Hashtable arguments;
            arguments = new Hashtable();
            // values must have at least keys.Length entries or indexing throws; a duplicate key
            // throws ArgumentException from Hashtable.Add.
            for (int i = 0; i < keys.Length; i++)
            {

                arguments.Add(keys[i], values[i]);
            }
            return arguments;
        }

        /// <summary>
        /// Creates a sqldataReader for iterating through the records of a dataset for the sql query given
        /// </summary>
        /// 
        /// <param name="strQuery">query whose records have to be stored in a sqldataReader</param>        
        /// <returns></returns>
        public SqlDataReader CreateDataReader(string strQuery)
        {
            try
            {
                //Create a connection ,command and adapter

                sqlconn = new SqlConnection(STRCONN);

                sqlconn.Open();

                sqlcmd = new SqlCommand(strQuery, sqlconn);

                sqlcmd.CommandType = CommandType.Text;

                // CloseConnection makes disposing the reader close the connection, so the caller
                // must dispose it; the connection is not closed here on success.
                SqlDataReader Reader = sqlcmd.ExecuteReader(CommandBehavior.CloseConnection);

                return Reader;
            }
            catch (Exception ex)
            {
                // No reader took the connection, so it is closed here.
                if (sqlconn != null && sqlconn.State == ConnectionState.Open)
                    sqlconn.Close();
                throw ex;
            }

        }

        /// <summary>
        /// creates a sql data reader
        /// </summary>
        /// <param name="cmdQuery">sql command that has to be executed to fill sqldatareader</param>        
        /// <returns>returns sqldatareader</returns>
        public SqlDataReader CreateDataReader(SqlCommand cmdQuery)
        {
            try
            {
                //Create a connection ,command and adapter

                sqlconn = new SqlConnection(STRCONN);

                sqlconn.Open();

                cmdQuery.Connection = sqlconn;

                // Same ownership rule: the returned reader holds the only handle to close this
                // connection.
                SqlDataReader Reader = cmdQuery.ExecuteReader(CommandBehavior.CloseConnection);

                return Reader;
            }
            catch (Exception ex)
            {
                // No reader took the connection, so it is closed here.
                if (sqlconn != null && sqlconn.State == ConnectionState.Open)
                    sqlconn.Close();
                throw ex;
            }
        }




        /// <summary>
        /// Method to exceute Store procedure for DML operations
        /// </summary>
        /// <param name="spName">Name of the Store Procedure</param>
        /// <param name="arguments">Hash table of Stored procedure parameters</param>        
        /// <returns>returns integer count i.e. the effective number of rows</returns>
        public Int32 ExecuteStoredProcedureForDML(string spName, Hashtable arguments)
        {
            int count = 0;
            DBOperation dbo = new DBOperation(STRCONN);
            SqlCommand command = new SqlCommand();
            command.CommandText = spName;

            //pass arguments
            AddParametersToCommand(command, arguments);
            command.CommandType = CommandType.StoredProcedure;

            //Execute the command
            count = dbo.ExecuteNonQuery(command);
            return count;
        }

        /// <summary>
        /// Adds arguments as parameters for SQL command for Stored procedures execution
        /// </summary>
        /// <param name="command">SQL command to which parameters are to be passed</param>
        /// <param name="arguments">hash table containing arguments </param>
        private void AddParametersToCommand(SqlCommand command, Hashtable arguments)
        {
            if ((command != null) && (arguments != null) && (arguments.Count > 0))
            {
                foreach (DictionaryEntry de in arguments)
                {
                    // Keys become parameter names by prefixing "@", so they must match the
                    // procedure's names without the sign. Null values are sent as is, not as
                    // DBNull.
                    command.Parameters.AddWithValue("@" + de.Key, de.Value);
                }
            }
        }

        /// <summary>
        /// Method to call bulk instert
        /// </summary>
        /// <param name="dtSource">Source which contains data which needs to be inserted in multiple records</param>
        /// <param name="destinationTableName">Destination table into which data has to be inserted</param>
        public void BulkInsert(DataTable dtSource, string destinationTableName)
        {
            // Column mapping is by ordinal, so the DataTable column order must match the
            // destination table.
            SqlBulkCopy sqlbulkCopy = new SqlBulkCopy(STRCONN);
            sqlbulkCopy.DestinationTableName = destinationTableName;
            try
            {
                sqlbulkCopy.WriteToServer(dtSource);
            }
            finally
            {
                sqlbulkCopy.Close();
            }
        }

        /// <summary>
        /// Calls the store procedure and obtains the datatable 
        /// </summary>
        /// <param name="spName">Name of the Store Procedure</param>
        /// <param name="arguments">Hash table of Stored procedure parameters</param>        
        /// <returns>returns DataTable</returns>
        public DataTable GetDataByStoredProcedureCall(string spName, Hashtable arguments)
        {
            DataTable dt = new DataTable();
            DBOperation dbo = new DBOperation(STRCONN);
            SqlCommand command = new SqlCommand();
            command.CommandText = spName;

            //pass arguments
            AddParametersToCommand(command, arguments);
            command.CommandType = CommandType.StoredProcedure;

            //Execute the command
            dt = dbo.Execute(command);
            return dt;
        }

        /// <summary>
        /// Creates a hashtable with the specified keys and value
        /// </summary>
        /// <param name="keys">String array of column names</param>
        /// <param name="values">String array of column values</param>        
        /// <returns>returns hashtable created</returns>
        public Hashtable CreateHashTable(string[] keys, string[] values)
        {
            Hashtable arguments;
            arguments = new Hashtable();
            // Unlike the ArrayList overload, lengths are checked and empty strings become DBNull.
            if (keys.Length.Equals(values.Length))
            {
                for (int i = 0; i < keys.Length; i++)
                {

                    arguments.Add(keys[i], StringToDBNull(values[i]));
                }
            }
            else
                throw new Exception("Length of keys and values must be same.");
            return arguments;
        }

        /// <summary>
        /// Method to convert string value to DBNull Value if it is null,
        /// used if string value forms one of the parameters of a stored procedure.
        /// </summary>
        /// <param name="iInput">Object which has a string value</param>
        /// <returns>returns object 
        /// with value as DBNull.value if iInput is null or the object if iInput contains a value.
        /// </returns>        
        public static object StringToDBNull(object iInput)
        {
            try
            {
                // An empty string is treated the same as null, so an empty value can never reach a
                // parameter; DataFormat.StringToDBNull repeats this rule.
                if (iInput == null || iInput.ToString() == "")
                    return DBNull.Value;
                else
                    return iInput;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds arguments as parameters for SQL command for Stored procedures execution
        /// </summary>
        /// <param name="command">SQL command to which parameters are to be passed</param>
        /// <param name="arguments">hash table containing arguments </param>
        /// <param name="intvar">to overload method</param>
        private void AddParametersToCommand(SqlCommand command, Hashtable arguments, int intvar)
        {
            if ((command != null) && (arguments != null) && (arguments.Count > 0))
            {
                foreach (DictionaryEntry de in arguments)
                {
                    // Output parameters get only type, direction and size; no input value is sent,
                    // so InputOutput parameters start as null.
                    if (de.Value.GetType().Name.Equals("OutputSqlVar"))
                    {
                        OutputSqlVar oSqlVar = de.Value as OutputSqlVar;
                        SqlParameter parm = command.Parameters.Add("@" + de.Key, oSqlVar.dbType);
                        parm.Direction = oSqlVar.direction;
                        parm.Size = oSqlVar.size;
                    }
                    else
                    {
                        command.Parameters.AddWithValue("@" + de.Key, de.Value);
                    }
                }
            }
        }


        /// <summary>
        /// gets the xml containing all fields from the given table and table alias
        /// </summary>
        /// <param name="tableName">Name of the table</param>
        /// <param name="tableAlias">Alias of the table</param>
        /// <returns>returns the xml data</returns>
        public string GetXmlByTableNameAndAlias(string tableName, string tableAlias, string orderBy)
        {
            DataTable dt = new DataTable();
            string xmlData = string.Empty;
            DBOperation dbo = new DBOperation(STRCONN);
            SqlCommand command = new SqlCommand();

            // Either name null or empty skips the call and returns an empty string.
            if (!string.IsNullOrEmpty(tableName) && !string.IsNullOrEmpty(tableAlias))
            {
                try
                {
                    //get the xml data from procedure
                    command.CommandText = "EP_GenerateXml";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@tableName", tableName);
                    command.Parameters.AddWithValue("@tableAlias", tableAlias);
                    // @orderByCol is omitted when empty, leaving the procedure to use its own
                    // default.
                    if (!string.IsNullOrEmpty(orderBy))
                        command.Parameters.AddWithValue("@orderByCol", orderBy);

                    dt = dbo.Execute(command);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // The XML may arrive split across rows, so rows are concatenated in
                            // order from the first column.
                            xmlData = xmlData + dt.Rows[i][0].ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            return xmlData;
        }

        /// <summary>
        /// Gets all records of a perticular column from a table into comma seperated string
        /// </summary>
        /// <param name="dt">datatable cointaining data to the column</param>
        /// <param name="columnName">name of the column</param>      
        /// <returns>returns comma seperated strings of records of a column </returns>
        public string GetCommaSeparatedValuesForSql(DataTable dt, string columnName)
        {
            string list = string.Empty;
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    list += dt.Rows[i][columnName].ToString() + ",";
                }
                // Drops the trailing comma. Example: rows 3, 7 give "3,7". No quoting is added, so
                // text values need it added separately.
                list = list.Remove(list.LastIndexOf(","), 1);
            }

            return list;
        }

        /// <summary>
        /// Update_SP_Parameters class defines the parameters of the 
        /// Bulk Update Stroed Procedure.
        /// strSelectField = xml data obtained from GetXmlByTableNameAndAlias method
        /// strTablename = table to which update has to be applied
        /// strUniqueIDColumn = name of the table's column which is to be used as unique key in updation
        /// strColtoUpdate = name of the table's column to be updated
        /// strActive = table's column which gives the activness of the row        
        /// </summary>
        public class Update_SP_Parameters
        {
            public const string XmlValues = "updateXml";
            public const string TableName = "tableName";
            public const string UniqueIDColumn = "primaryKeyColumn";
            public const string ColToUpdate = "updateColName";
            public const string UpdateRoot = "UpdateRoot";
            public const string SPName = "EP_BulkUpdateByXml";
            public const string Active = "Active";
            private string strSelectField = string.Empty;
        }

        /// <summary>
        /// Gets the xml of the datatable wrapped in an UpdateRoot dataset
        /// </summary>
        /// <param name="dt">datatable containing data</param>
        /// <returns>xml data</returns>
        public string GetXmlForBulkUpdate(DataTable dt)
        {
            // Adding a table that already belongs to another DataSet throws ArgumentException. The
            // root element name matches Update_SP_Parameters.UpdateRoot.
            DataSet ds = new DataSet(Update_SP_Parameters.UpdateRoot);
            ds.Tables.Add(dt);
            return ds.GetXml();
        }

        /// <summary>
        /// Gets records from the table
        /// </summary>
        /// <param name="strSelectField">fields to be selected</param>
        /// <param name="strOrderBy">field by which the order is to be decided</param>
        /// <param name="TblorViewName">Name of the Table</param>
        /// <param name="ID">foriegn key</param>
        /// <param name="value">value of foriegn key</param>       
        /// <returns>returns datatable containing data</returns>
        public DataTable GetDataByDynamicQuery(string strSelectField, string strOrderBy, string TblorViewName, string ID, string value)
        {
            StringBuilder strQuery = new StringBuilder();

            //create connection, command and adapter objects
            DBOperation dbo = new DBOperation(STRCONN);
            SqlCommand sqlcmd = new SqlCommand();
            DataTable dt = new DataTable();

            string strIsActive = "active";
            string strActive = "*";

            try
            {


                // Field list, table, key column and order are concatenated into SQL text; only
                // value is sent as a parameter.
                if (!string.IsNullOrEmpty(strSelectField))
                    strQuery.Append("SELECT " + strSelectField);
                else
                    strQuery.Append("SELECT " + strActive);

                strQuery.Append(" FROM " + TblorViewName);

                strQuery.Append(" WHERE " + ID + "=@value");
                // A null value is sent as an empty string, not as NULL.
                sqlcmd.Parameters.AddWithValue("@value", (object)value ?? string.Empty);

                // Every queried table or view must have active and Hidden columns or the query
                // fails.
                strQuery.Append(" AND (" + strIsActive + " = 1 " + "AND  Hidden = 0)");


                if (!string.IsNullOrEmpty(strOrderBy))
                    strQuery.Append(" ORDER BY " + strOrderBy);

                sqlcmd.CommandText = strQuery.ToString();
                sqlcmd.CommandType = CommandType.Text;

                dt = dbo.Execute(sqlcmd);

                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        /// <summary>
        /// Writes one error log row and returns rows affected. If the insert fails, it calls itself
        /// once to log that failure under section "EP_CCD_Insert_ErrorLog"; that section name stops
        /// further recursion.
        /// </summary>
        public int GenerateErrorLog(string PatID, string ProviderID, string ClientID, string HospID,
            string SectionName, string ErrorDesc, string CCDMode, string SPName, string ccdGenFrom, bool isError, string Createdby, string comment, string FromDate, string ToDate, string ChartID, string ChartDate)
        {
            try
            {
                int result = 0;
                DBOperation dbo = new DBOperation(STRCONN);
                SqlCommand sqlcmd = new SqlCommand();


                try
                {
                    sqlcmd.Parameters.Clear();
                    sqlcmd.Parameters.AddWithValue("@PatID", DBOperation.DataFormat.StringToDBNull(PatID));
                    sqlcmd.Parameters.AddWithValue("@ProviderID", DBOperation.DataFormat.StringToDBNull(ProviderID));
                    sqlcmd.Parameters.AddWithValue("@ClientID", DBOperation.DataFormat.StringToDBNull(ClientID));
                    sqlcmd.Parameters.AddWithValue("@HospitalID", DBOperation.DataFormat.StringToDBNull(HospID));
                    sqlcmd.Parameters.AddWithValue("@SectionName", DBOperation.DataFormat.StringToDBNull(SectionName));
                    sqlcmd.Parameters.AddWithValue("@ErrorDesc", DBOperation.DataFormat.StringToDBNull(ErrorDesc));
                    sqlcmd.Parameters.AddWithValue("@CCDMode", DBOperation.DataFormat.StringToDBNull(CCDMode));
                    sqlcmd.Parameters.AddWithValue("@SPName", DBOperation.DataFormat.StringToDBNull(SPName));
                    sqlcmd.Parameters.AddWithValue("@CCDGenFrom", DBOperation.DataFormat.StringToDBNull(ccdGenFrom));
                    // A null or empty date leaves the parameter out; an unparseable string throws
                    // FormatException, which the inner catch logs.
                    if (!string.IsNullOrEmpty(FromDate) && DateTime.MinValue != Convert.ToDateTime(FromDate))
                        sqlcmd.Parameters.AddWithValue("@FromDate", DBOperation.DataFormat.StringToDBNull(FromDate));
                    if (!string.IsNullOrEmpty(ToDate) && DateTime.MinValue != Convert.ToDateTime(ToDate))
                        sqlcmd.Parameters.AddWithValue("@ToDate", DBOperation.DataFormat.StringToDBNull(ToDate));
                    sqlcmd.Parameters.AddWithValue("@ChartID", DBOperation.DataFormat.StringToDBNull(ChartID));
                    if (!string.IsNullOrEmpty(ChartDate))
                        sqlcmd.Parameters.AddWithValue("@ChartDate", DBOperation.DataFormat.StringToDBNull(ChartDate));
                    if (isError)
                    {
                        // @OnScreenShow is sent only for errors; otherwise the procedure default
                        // applies.
                        sqlcmd.Parameters.AddWithValue("@OnScreenShow", "0");
                    }
                    sqlcmd.Parameters.AddWithValue("@Created_by", DBOperation.DataFormat.StringToDBNull(Createdby));
                    sqlcmd.Parameters.AddWithValue("@Comment", DBOperation.DataFormat.StringToDBNull(comment));

                    sqlcmd.CommandText = "EP_CCD_Insert_ErrorLog";
                    sqlcmd.CommandType = CommandType.StoredProcedure;
                    result = dbo.ExecuteNonQuery(sqlcmd);
                }
                catch (Exception ex)
                {
                    // A failure while logging the failure is not logged again, and result stays 0.
                    if (SectionName != "EP_CCD_Insert_ErrorLog")
                        result = dbo.GenerateErrorLog(PatID, ProviderID, ClientID, HospID,
                           "EP_CCD_Insert_ErrorLog", ex.ToString(), CCDMode, "", ccdGenFrom, isError, "", "", FromDate, ToDate, ChartID, ChartDate);
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataTable GetCCDErrorList(string PatID, string ProviderID, string ClientID, string HospID, string CCDMode, string ccdGenFrom)
        {
            DataTable dtErrorLog = new DataTable();
            DBOperation dbo = new DBOperation(STRCONN);
            SqlCommand sqlcmd = new SqlCommand();
            try
            {
                sqlcmd.Parameters.Clear();
                sqlcmd.Parameters.AddWithValue("@PatID", DBOperation.DataFormat.StringToDBNull(PatID));
                sqlcmd.Parameters.AddWithValue("@ProviderID", DBOperation.DataFormat.StringToDBNull(ProviderID));
                sqlcmd.Parameters.AddWithValue("@ClientID", DBOperation.DataFormat.StringToDBNull(ClientID));
                sqlcmd.Parameters.AddWithValue("@HospitalID", DBOperation.DataFormat.StringToDBNull(HospID));
                sqlcmd.Parameters.AddWithValue("@CCDMode", DBOperation.DataFormat.StringToDBNull(CCDMode));
                sqlcmd.Parameters.AddWithValue("@CCDGenFrom", DBOperation.DataFormat.StringToDBNull(ccdGenFrom));

                sqlcmd.CommandText = "EP_CCD_Get_ErrorsList";
                sqlcmd.CommandType = CommandType.StoredProcedure;
                dtErrorLog = dbo.Execute(sqlcmd);

                return dtErrorLog;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int UpdateStatusinCCDErrorTable(string PatID, string ProviderID, string ClientID, string HospID, string CCDMode, string ccdGenFrom, string ChartID)
        {
            DBOperation dbo = new DBOperation(STRCONN);
            SqlCommand sqlcmd = new SqlCommand();
            try
            {
                sqlcmd.Parameters.Clear();
                sqlcmd.Parameters.AddWithValue("@PatID", DBOperation.DataFormat.StringToDBNull(PatID));
                sqlcmd.Parameters.AddWithValue("@ProviderID", DBOperation.DataFormat.StringToDBNull(ProviderID));
                sqlcmd.Parameters.AddWithValue("@ClientID", DBOperation.DataFormat.StringToDBNull(ClientID));
                sqlcmd.Parameters.AddWithValue("@HospitalID", DBOperation.DataFormat.StringToDBNull(HospID));
                sqlcmd.Parameters.AddWithValue("@CCDMode", DBOperation.DataFormat.StringToDBNull(CCDMode));
                sqlcmd.Parameters.AddWithValue("@CCDGenFrom", DBOperation.DataFormat.StringToDBNull(ccdGenFrom));
                sqlcmd.Parameters.AddWithValue("@ChartID", DBOperation.DataFormat.StringToDBNull(ChartID));

                sqlcmd.CommandText = "EP_CCD_UpdateStatusofErrors";
                sqlcmd.CommandType = CommandType.StoredProcedure;
                return dbo.ExecuteNonQuery(sqlcmd);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataTable GetCCDErrorData(string ccdMode, string ccdGenFrom, string Fromdate, string ToDate, string ClientID, string HospID)
        {
            DBOperation dbo = new DBOperation(STRCONN);
            SqlCommand sqlcmd = new SqlCommand();
            DataTable dtErrors = new DataTable();
            try
            {
                sqlcmd.Parameters.Clear();
                sqlcmd.Parameters.AddWithValue("@ccdMode", DBOperation.DataFormat.StringToDBNull(ccdMode));
                sqlcmd.Parameters.AddWithValue("@CCDGenFrom", DBOperation.DataFormat.StringToDBNull(ccdGenFrom));
                sqlcmd.Parameters.AddWithValue("@FromDate", DBOperation.DataFormat.StringToDBNull(Fromdate));
                sqlcmd.Parameters.AddWithValue("@ToDate", DBOperation.DataFormat.StringToDBNull(ToDate));
                sqlcmd.Parameters.AddWithValue("@ClientID", DBOperation.DataFormat.StringToDBNull(ClientID));
                sqlcmd.Parameters.AddWithValue("@HospID", DBOperation.DataFormat.StringToDBNull(HospID));

                sqlcmd.CommandText = "EP_CCD_SearchErrorLog";
                sqlcmd.CommandType = CommandType.StoredProcedure;
                dtErrors = dbo.Execute(sqlcmd);
                return dtErrors;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Any serialization or XML read error is swallowed and an empty DataSet is returned; a
        /// null argument also ends there through the NullReferenceException.
        /// </summary>
        public static DataSet SerializeToDataSet(object transformObject)
        {
            DataSet dsresult = new DataSet();
            MemoryStream memStr = null;
            try
            {
                // object to be serialzed
                XmlSerializer xmlS = new XmlSerializer(transformObject.GetType());
                memStr = new MemoryStream();
                xmlS.Serialize(memStr, transformObject);
                // Rewinds the stream, since ReadXml reads from the current position, which is the
                // end after Serialize.
                memStr.Seek(0, SeekOrigin.Begin);
                // DataSet inference can't hold an sdtc element beside the HL7 element of the same
                // name (sdtc:raceCode beside raceCode), so sdtc:raceCode is read as sdtc_raceCode.
                System.Xml.Linq.XDocument xml = System.Xml.Linq.XDocument.Load(memStr);
                foreach (System.Xml.Linq.XElement e in System.Linq.Enumerable.ToList(xml.Descendants("{urn:hl7-org:sdtc}raceCode")))
                    e.Name = "sdtc_raceCode";
                dsresult.ReadXml(xml.CreateReader());
            }
            catch { }
            return dsresult;
        }

        /// <summary>
        /// This function will de-serialize a xml file to an object
        /// </summary>
        /// <param name="pathName">path of the xml file</param>
        /// <returns>object</returns>
        public static T Deserialize<T>(string pathName)
        {
            using (TextReader textReader = new StreamReader(pathName))
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(T));
                return (T)deserializer.Deserialize(textReader);
            }
        }




        /// <summary>
        /// Function to change the date MM/DD/YYYY or YYYY-MM-DD to YYYYMMDD
        /// </summary>
        public static string EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM(string Date)
        {
            string strvalue = "";
            //
            if (Date != "")
            {
                string value = fn_Dateformat(Date, '/');
                string month = "";
                string year = "";
                string day = "";
                //
                if (!string.IsNullOrEmpty(value))
                {
                    // The padded form is MM/DD/YYYY, so day sits at index 3 and year at 6.
                    day = value.Substring(3, 2);
                    month = value.Substring(0, 2);
                    year = value.Substring(6, 4);
                    strvalue = year + month + day;
                }
                else
                {
                    // fn_Dateformat pads the first two parts only, so "2020-1-5" becomes "2020-01-5"
                    // and its day is padded here. Input that fits neither form makes Substring throw.
                    value = fn_Dateformat(Date, '-');
                    if (value.Length == 9)
                        value = value.Insert(8, "0");
                    day = value.Substring(8, 2);
                    month = value.Substring(5, 2);
                    year = value.Substring(0, 4);
                    strvalue = year + month + day;
                }
            }
            return strvalue;
        }

        /// <summary>
        /// Date Format adjuster to date (1/8/1981 -> 01/08/1981)
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string fn_Dateformat(string date, char seperator)
        {
            string[] date_array;
            string s_dd = "";
            string s_mm = "";
            string s_yyyy = "";
            string ActualDate = "";
            try
            {
                date_array = date.Split(seperator);
                if (date_array.Length > 2)
                {
                    //Add Leading Zeros
                    if (date_array[0].Length < 2)
                    {
                        s_mm = "0" + date_array[0];
                    }
                    else
                    {
                        s_mm = date_array[0];
                    }
                    if (date_array[1].Length < 2)
                    {
                        s_dd = "0" + date_array[1];
                    }
                    else
                    {
                        s_dd = date_array[1];
                    }
                    s_yyyy = date_array[2];
                    //Generating the New Date
                    ActualDate = s_mm + seperator.ToString() + s_dd + seperator.ToString() + s_yyyy;
                }
                return ActualDate;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary> 
        /// this method returns the DB current date
        /// </summary>
        /// <returns></returns>        
        public static DateTime DB_Cur_Date_Fetch(string strConn)
        {
            DateTime DBdt;
            SqlConnection sqlconn = new SqlConnection(strConn);
            SqlCommand sqlcmd = new SqlCommand("select getdate()", sqlconn);
            try
            {
                sqlconn.Open();
                DBdt = Convert.ToDateTime((sqlcmd.ExecuteScalar()));
                sqlconn.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return DBdt;
        }

        /// <summary>
        /// Data format for db nulling
        /// </summary>
        public class DataFormat
        {
            public static object StringToDBNull(object iInput)
            {
                try
                {
                    if (iInput == null || iInput.ToString() == "")
                        return DBNull.Value;
                    else
                        return iInput;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

        }
       
    }
}
