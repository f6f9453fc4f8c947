/*
 * Runs five stored procedures for outside CCD data through DBOperation. Each method builds a
 * SqlCommand for a stored procedure and adds its string arguments as parameters. It then hands the
 * command to a new DBOperation built from the connection string given to the constructor, and that
 * DBOperation opens and closes its own connection for each call. Four methods return the filled
 * DataTable, and UpdateNotInsertedOutSideCCDData returns a row count.
 */
using System;
using System.Data;
using System.Data.SqlClient;


namespace CCD.DAL
{
  public   class DAL_OutSideCCD
    {

        /// <summary>
        /// Stays null until the constructor runs, and every query reads it through
        /// prt_ConnectionString.
        /// </summary>
        private string ConnString = null;


        public string prt_ConnectionString
        {
            set { ConnString = value; }
            get
            {
                return ConnString;
            }
        }

        /// <param name="ConnectionString"></param>
        public DAL_OutSideCCD(string ConnectionString)
        {
            // A null or empty string is stored as given, and it fails only when a query tries to
            // open its connection.
            prt_ConnectionString = ConnectionString;
        }


        public DataTable GetOutSideCCDPatientList()
        {
            try
            {
                DBOperation dbObj = new DBOperation(prt_ConnectionString);
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "EP_CCD_GetPatientList";
                cmd.CommandType = CommandType.StoredProcedure;
                // The result is the procedure's first result set, and it is an empty table when no
                // rows come back.
                DataTable dt = dbObj.Execute(cmd);
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataTable GetOutSideCCDDataList(string UniquID)
        {
            try
            {
                DBOperation dbObj = new DBOperation(prt_ConnectionString);
                SqlCommand cmd = new SqlCommand();
                // The value is in seconds, and only this command raises the timeout above the
                // SqlCommand default of 30 seconds.
                cmd.CommandTimeout = 9999;
                cmd.CommandText = "EP_CCD_GetOUTSideData";
                // AddWithValue sends a string as NVarChar, and a null argument leaves the
                // parameter value null, which ADO.NET does not send at all.
                cmd.Parameters.AddWithValue("@UniquID", UniquID);
                cmd.CommandType = CommandType.StoredProcedure;
                DataTable dt = dbObj.Execute(cmd);
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataTable GetOutSideCCDSuccessPendingDataList(string RemainingtoInsert)
        {
            try
            {
                DBOperation dbObj = new DBOperation(prt_ConnectionString);
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "EP_CCD_GetOUTSideSucceOrPendingData";
                cmd.Parameters.AddWithValue("@RemainingtoInsert", RemainingtoInsert);
                cmd.CommandType = CommandType.StoredProcedure;
                DataTable dt = dbObj.Execute(cmd);
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public DataTable GetOutSideCCDNoInsertedData(string UniquID, string Module)
        {
            try
            {
                DBOperation dbObj = new DBOperation(prt_ConnectionString);
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "EP_CCD_NoInsertedOutSideData";
                 // The parameter name is spelled @UniqID here but @UniquID at 67, and each
                 // spelling has to match the parameter its own procedure declares.
                 cmd.Parameters.AddWithValue("@UniqID", UniquID);
                 cmd.Parameters.AddWithValue("@Module", Module);
                cmd.CommandType = CommandType.StoredProcedure;
                DataTable dt = dbObj.Execute(cmd);
                return dt;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int UpdateNotInsertedOutSideCCDData(string TableName, string UniqId, string AutoID)
        {
            try
            {
                DBOperation dbObj = new DBOperation(prt_ConnectionString);
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "EP_CCD_UpdateNoInsertedOutSideData";
                cmd.Parameters.AddWithValue("@TableName",TableName);
                cmd.Parameters.AddWithValue("@UniqID", UniqId) ;
                cmd.Parameters.AddWithValue("@AutoID", AutoID);
                cmd.CommandType = CommandType.StoredProcedure;
                // DBOperation turns a negative count into 0, so a procedure that reports no row
                // count returns 0 rather than -1.
                int result = dbObj.ExecuteNonQuery(cmd);
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
