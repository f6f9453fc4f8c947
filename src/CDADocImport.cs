/*
 * Turns C-CDA XML into the generated ClinicalDocument object model and flattens its parts into
 * DataSets for the database layer. ImportCCDDoc deserializes a file through
 * DBOperation.Deserialize. Each Get...FromCCD method then serializes one part of that object into
 * a DataSet: recordTarget, author, authenticator, authorization or the structured body's sections.
 * Two methods pass raw XML text to stored procedures on the connection string in ConnString, and
 * CheckXMlTypeofCCD reads a file in the configured attachment folder to look for a document code.
 */
using System;
using System.Collections.Generic;
using CCD.DAL;
using System.IO;
using System.Xml;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;

namespace CCD
{
    public class CDADocImport
    {
        string ConnString;
        public string prt_ConnectionString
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
        public CDADocImport(string ConnectionString)
        {
            prt_ConnectionString = ConnectionString;
        }

        public CDADocImport()
        {
        }

        public POCD_MT000040ClinicalDocument ImportCCDDoc(string XMLPath)
        {
          POCD_MT000040ClinicalDocument  returnValue= DBOperation.Deserialize<POCD_MT000040ClinicalDocument>(XMLPath);
            return returnValue;
        }

        /// <summary>
        /// Returns an empty DataSet rather than null when the document has no recordTarget. The
        /// author, authenticator and authorization methods below follow the same rule for their own
        /// part.
        /// </summary>
        public DataSet GetPatientFromCCD(POCD_MT000040ClinicalDocument ccd)
        {
            POCD_MT000040RecordTarget[] record = ccd.recordTarget;
            DataSet ds = new DataSet();
            if (record != null)
                ds = DBOperation.SerializeToDataSet(record);
            return ds;
        }

        public DataSet GetAuthorFromCCD(POCD_MT000040ClinicalDocument ccd)
        {
            POCD_MT000040Author[] author = ccd.author;
            DataSet ds = new DataSet();
            if (author != null)
                ds = DBOperation.SerializeToDataSet(author);
            return ds;
        }

        public DataSet GetAuthenticatorFromCCD(POCD_MT000040ClinicalDocument ccd)
        {
            POCD_MT000040Authenticator[] authenticator = ccd.authenticator;

            DataSet ds = new DataSet();
            if (authenticator != null)
                ds = DBOperation.SerializeToDataSet(authenticator);
            return ds;
        }

        public DataSet GetAuthorizationFromCCD(POCD_MT000040ClinicalDocument ccd)
        {
            POCD_MT000040Authorization[] Authorization = ccd.authorization;

            DataSet ds = new DataSet();
            if (Authorization != null)
                ds = DBOperation.SerializeToDataSet(Authorization);
            return ds;
        }

        /// <summary>
        /// Requires ccd.component to be set and its Item to be a structured body, because an Item
        /// of another type makes the cast throw InvalidCastException.
        /// </summary>
        public DataSet GetComponentFromCCD(POCD_MT000040ClinicalDocument ccd)
        {
            DataSet ds = new DataSet();
            POCD_MT000040StructuredBody structuredBody = (POCD_MT000040StructuredBody)ccd.component.Item;
            if (structuredBody != null)
            {
                POCD_MT000040Component3[] components = structuredBody.component;
               // Each section is read on its own, as the shapes of two sections can clash in one
               // DataSet, and added to ds with its number after its table names (none for the first).
               int n = 0;
               foreach (POCD_MT000040Component3 item in components)
                {
                   POCD_MT000040Section section = item.section;
                   if (section != null)
                   {
                       DataSet one = DBOperation.SerializeToDataSet(section);
                       foreach (DataTable t in one.Tables)
                           t.TableName += n == 0 ? "" : n.ToString();
                       // Reloading each section's XML with InferSchema merges it into ds. With
                       // three sections, a table T appears as T, T1 and T2.
                       ds.ReadXml(new StringReader(one.GetXml()), XmlReadMode.InferSchema);
                       n++;
                   }
                }

            }
            return ds;
        }

        /// <summary>
        /// Sends the whole XML text as one parameter to pr_insertRecordTarget and returns what
        /// ExecuteNonQuery reports.
        /// </summary>
        public int insertRecordTarget(string strXML)
        {
            DBOperation objDB = new DBOperation(prt_ConnectionString);
            SqlCommand objSqlCmd = new SqlCommand("pr_insertRecordTarget");
            objSqlCmd.Parameters.AddWithValue("@strXML", strXML);
            objSqlCmd.CommandType = CommandType.StoredProcedure;
            int count = objDB.ExecuteNonQuery(objSqlCmd);
            return count;
        }

        #region "CHECK XML-CCD"
        public DataSet insertimportoutsideccd(string strXML)
        {
            DBOperation objDB = new DBOperation(prt_ConnectionString);
            SqlCommand objSqlCmd = new SqlCommand();
            objSqlCmd.CommandText = "EP_CCD_ImportintoPrisalix";
            objSqlCmd.CommandType = CommandType.StoredProcedure;
            objSqlCmd.Parameters.AddWithValue("@Str", strXML);
            return objDB.ExecuteDS(objSqlCmd);
        }
        #endregion
        /// <summary>
        /// Needs a live HTTP request, because the folder comes from mapping the DirectMsgAttachPath
        /// app setting through HttpContext.Current.Server.
        /// </summary>
        public bool CheckXMlTypeofCCD(string FileName)
        {
            String OutFolderPath = System.Web.HttpContext.Current.Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["DirectMsgAttachPath"]);

            bool IsCCD = false; bool IsCDADoc = false;

            string baseFolder = Path.GetFullPath(OutFolderPath);
            // The trailing separator makes the prefix test below match whole folder names, so a
            // sibling folder such as Attach2 does not pass as Attach.
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFolder += Path.DirectorySeparatorChar;

            // GetFullPath resolves segments such as "..", so a FileName that lands outside the
            // folder returns false before anything is read.
            string PatientDocumentPath = Path.GetFullPath(OutFolderPath + FileName);
            if (!PatientDocumentPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                return IsCCD;



            if (!string.IsNullOrEmpty(PatientDocumentPath))
            {
                string Document = System.IO.File.ReadAllText(PatientDocumentPath);
                XmlDocument doc = new System.Xml.XmlDocument();
                // With no resolver, external DTDs and entities that the file refers to are not
                // fetched while it loads.
                doc.XmlResolver = null;
                doc.LoadXml(Document);


                // Only the root's direct children are scanned, in document order. The first one
                // with code 34133-9 or 57133-1 ends the scan, and only 34133-9 makes the method
                // return true.
                for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; i++)
                {

                    if (doc.DocumentElement.ChildNodes[i].Attributes != null)
                    {
                        if (doc.DocumentElement.ChildNodes[i].Attributes["code"] != null)
                        {

                            String str = doc.DocumentElement.ChildNodes[i].Attributes["code"].Value;
                            if (!string.IsNullOrEmpty(str))
                            {
                                if (str == "34133-9" || str == "57133-1")
                                {
                                    if (str == "34133-9")
                                    {
                                        IsCCD = true;
                                    }
                                    else
                                    {
                                        IsCDADoc = true;
                                    }

                                    break;
                                }



                            }
                        }
                    }



                }

            }
            return IsCCD;
        }
    }
}
