/*
 * Records CCD export events and reads them back through stored procedures. Each call opens its own
 * DBOperation on the connection string held in ConnString. One constructor sets that string, and
 * the property can change it later, but the parameterless constructor leaves it null until the
 * property is assigned. The two ExportCCD overloads build the same insert command and differ only
 * in whether @UserID is sent, and SelectExportCCDData fetches the stored rows for a cp_id and
 * pat_id pair.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CCD.DAL;


namespace CCD
{
    public class CDADocExport
    {
         /// <summary>
         /// Backing field for prt_ConnectionString. Every database call reads it afresh, so
         /// changing the property affects only later calls.
         /// </summary>
         string ConnString;
        public  string prt_ConnectionString
               {
                       get
                       {
                               return ConnString;
                       }
                       set
                       {
                               ConnString = value;
                       }
               }
        /// <summary>
        /// Stores the connection string through the property, the same path that later assignments
        /// take.
        /// </summary>
        public CDADocExport(string ConnectionString)
        {
              prt_ConnectionString=ConnectionString;
        }
        public CDADocExport()
        {
             
        }
      
         /// <summary>
         /// Inserts one export record, including the user id, and returns whatever
         /// objDB.ExecuteNonQuery reports. SqlClient matches stored-procedure parameters by name,
         /// so the order in which they are added does not matter.
         /// </summary>
         public int ExportCCD(string Action, string Status, string Note, string Created_by,string Modified_by,string cp_id,string pat_id,
                                  string ETC_ExportReason, string ETC_ExportToName,
                                  string ETC_ExportToType, string ETC_ExportToAddress, string ETC_ExportToCity, string ETC_ExportToState,
                                  string ETC_ExportToZip, string ETC_ExportToPhone, string ETC_ExportToFax,string Prov_id,String UserID)
         {

             DBOperation objDB = new DBOperation(prt_ConnectionString);
             SqlCommand objSqlCmd = new SqlCommand("EP_C_ExportCCD_insert");
             // Action, status, note, creator, modifier, the ids, type, name and reason are sent as
             // given. The six contact fields below go through
             // DBOperation.DataFormat.StringToDBNull first.
             objSqlCmd.Parameters.AddWithValue("@ETC_ACTION", Action);
             objSqlCmd.Parameters.AddWithValue("@ETC_STATUS", Status);
             objSqlCmd.Parameters.AddWithValue("@ETC_NOTE", Note);
             objSqlCmd.Parameters.AddWithValue("@ETC_CREATEDBY", Created_by);
             objSqlCmd.Parameters.AddWithValue("@ETC_MODIFIEDBY", Modified_by);
             objSqlCmd.Parameters.AddWithValue("@cp_id", cp_id);
             objSqlCmd.Parameters.AddWithValue("@pat_id", pat_id);
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToType", ETC_ExportToType);
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToName", ETC_ExportToName);
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportReason", ETC_ExportReason);
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToAddress", DBOperation.DataFormat.StringToDBNull(ETC_ExportToAddress));
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToCity", DBOperation.DataFormat.StringToDBNull(ETC_ExportToCity));
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToState", DBOperation.DataFormat.StringToDBNull(ETC_ExportToState));
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToZip", DBOperation.DataFormat.StringToDBNull(ETC_ExportToZip));
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToPhone", DBOperation.DataFormat.StringToDBNull(ETC_ExportToPhone));
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToFax", DBOperation.DataFormat.StringToDBNull(ETC_ExportToFax));
             objSqlCmd.Parameters.AddWithValue("@Prov_id", Prov_id);
             objSqlCmd.Parameters.AddWithValue("@UserID", UserID);
           
             // Without StoredProcedure, the name would be sent as plain SQL text and the added
             // parameters would not reach the procedure's arguments.
             objSqlCmd.CommandType = CommandType.StoredProcedure;
             int result = objDB.ExecuteNonQuery(objSqlCmd);

             return result;
         }

         public int ExportCCD(string Action, string Status, string Note, string Created_by, string Modified_by, string cp_id, string pat_id,
                                 string ETC_ExportReason, string ETC_ExportToName,
                                 string ETC_ExportToType, string ETC_ExportToAddress, string ETC_ExportToCity, string ETC_ExportToState,
                                 string ETC_ExportToZip, string ETC_ExportToPhone, string ETC_ExportToFax, string Prov_id)
         {

             DBOperation objDB = new DBOperation(prt_ConnectionString);
             SqlCommand objSqlCmd = new SqlCommand("EP_C_ExportCCD_insert");
             objSqlCmd.Parameters.AddWithValue("@ETC_ACTION", Action);
             objSqlCmd.Parameters.AddWithValue("@ETC_STATUS", Status);
             objSqlCmd.Parameters.AddWithValue("@ETC_NOTE", Note);
             objSqlCmd.Parameters.AddWithValue("@ETC_CREATEDBY", Created_by);
             objSqlCmd.Parameters.AddWithValue("@ETC_MODIFIEDBY", Modified_by);
             objSqlCmd.Parameters.AddWithValue("@cp_id", cp_id);
             objSqlCmd.Parameters.AddWithValue("@pat_id", pat_id);
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToType", ETC_ExportToType);
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToName", ETC_ExportToName);
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportReason", ETC_ExportReason);
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToAddress", DBOperation.DataFormat.StringToDBNull(ETC_ExportToAddress));
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToCity", DBOperation.DataFormat.StringToDBNull(ETC_ExportToCity));
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToState", DBOperation.DataFormat.StringToDBNull(ETC_ExportToState));
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToZip", DBOperation.DataFormat.StringToDBNull(ETC_ExportToZip));
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToPhone", DBOperation.DataFormat.StringToDBNull(ETC_ExportToPhone));
             objSqlCmd.Parameters.AddWithValue("@ETC_ExportToFax", DBOperation.DataFormat.StringToDBNull(ETC_ExportToFax));
             objSqlCmd.Parameters.AddWithValue("@Prov_id", Prov_id);

             objSqlCmd.CommandType = CommandType.StoredProcedure;
             int result = objDB.ExecuteNonQuery(objSqlCmd);

             return result;
         }



         /// <summary>
         /// Returns the table that DBOperation.Execute builds from EP_C_ExportCCD_select for the
         /// given cp_id and pat_id strings.
         /// </summary>
         public DataTable SelectExportCCDData(string CPID, string PATID)
         {
             DBOperation objDB = new DBOperation(prt_ConnectionString);
             SqlCommand objSqlCmd = new SqlCommand("EP_C_ExportCCD_select");
             objSqlCmd.Parameters.AddWithValue("@cp_id", CPID);
             objSqlCmd.Parameters.AddWithValue("@pat_id", PATID);
             objSqlCmd.CommandType = CommandType.StoredProcedure;

             DataTable exportCCD = objDB.Execute(objSqlCmd);

             return exportCCD;
         }
    }
}
