/*
 * Integration tests that run the library's data-access classes against a live SQL Server database
 * reached through the fixture's connection string. Each test makes its own patient or section
 * identifiers with NewId, so rows left by earlier runs or other tests never match its filters. A
 * test writes rows through one method and reads them back through another, then compares column
 * values gathered by Column. The only shared state is the connection string and root folder copied
 * from the fixture in the constructor.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using CCD;
using CCD.DAL;
using Xunit;

namespace CCD.Tests
{
    // Jobs 7, 9 and 11-14 against the SQL Server stand-in running db/schema.sql.
    public class DatabaseTests : IClassFixture<SqlServerFixture>
    {
        /// <summary>
        /// Connection string handed to every data-access object that the tests create.
        /// </summary>
        readonly string cs;
        /// <summary>
        /// Folder the fixture reports; the sample document path is built relative to it.
        /// </summary>
        readonly string root;

        /// <summary>
        /// xUnit builds one fixture for the whole class and passes that same instance to every test
        /// instance it creates.
        /// </summary>
        public DatabaseTests(SqlServerFixture db)
        {
            cs = db.ConnectionString;
            root = db.Root;
        }

        /// <summary>
        /// The "N" format gives 32 hex digits without dashes; keeping the first 12 still makes a
        /// collision with another test's id very unlikely.
        /// </summary>
        static string NewId()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>
        /// Every value is turned into a string with ToString, so a DBNull cell comes back as "",
        /// which is why a missing UserID is expected as "".
        /// </summary>
        static string[] Column(DataTable dt, string name)
        {
            return dt.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
        }

        [Fact]
        public void ExportIsListedForItsPatientAndClinicOnly()
        {
            CDADocExport export = new CDADocExport(cs);
            string pat = NewId();
            // The call reports one affected row; the trailing "U9" fills the user id that the two
            // shorter calls below leave out.
            Assert.Equal(1, export.ExportCCD("Export", "Sent", "", "u1", "u1", "001002", pat, "Referral", "Dr Lee", "Provider",
                "", "Boston", "MA", "02101", "", "", "P1", "U9"));
            export.ExportCCD("Print", "Done", "", "u1", "u1", "001002", pat, "Copy", "Self", "Patient", "1 Main St", "", "", "", "", "", "P1");
            // Same patient but clinic 001003, so this row must not appear in the 001002 listing.
            export.ExportCCD("Export", "Sent", "", "u1", "u1", "001003", pat, "", "", "", "", "", "", "", "", "", "P1");
            DataTable rows = export.SelectExportCCDData("001002", pat);
            // Only the two 001002 exports come back, in the order they were written.
            Assert.Equal(new[] { "Export", "Print" }, Column(rows, "ETC_ACTION"));
            Assert.Equal(new[] { "U9", "" }, Column(rows, "UserID"));
            // The empty export-to-address string given in the first call is stored as NULL, not as
            // an empty string.
            Assert.Equal(DBNull.Value, rows.Rows[0]["ETC_ExportToAddress"]);
        }

        [Fact]
        public void ErrorLogIsListedSearchedAndResolved()
        {
            DBOperation dbo = new DBOperation(cs);
            string pat = NewId();
            // Start time comes from the database clock rather than the test machine, less one
            // second because the search bounds are whole seconds.
            DateTime start = DBOperation.DB_Cur_Date_Fetch(cs).AddSeconds(-1);
            Assert.Equal(1, dbo.GenerateErrorLog(pat, "PR1", "001", "002", "Allergy", "no allergies", "Clinical", "FetchPatAllergyInformation",
                "Portal", true, "u1", "", "05/01/2024", "05/31/2024", "C1", ""));
            // A log with empty from/to dates is also accepted and counts as one inserted row.
            Assert.Equal(1, dbo.GenerateErrorLog(NewId(), "PR1", "001", "002", "Allergy", "no dates", "Clinical", "FetchPatAllergyInformation", "Portal", true, "u1", "", "", "", "C1", ""));
            // Filtering by this patient returns only the first log, not the one written for the
            // other new id.
            Assert.Equal(new[] { "no allergies" }, Column(dbo.GetCCDErrorList(pat, "PR1", "001", "002", "Clinical", "Portal"), "ErrorDesc"));
            // Exactly one row is marked resolved; after that the unresolved listing for the
            // patient is empty.
            Assert.Equal(1, dbo.UpdateStatusinCCDErrorTable(pat, "PR1", "001", "002", "Clinical", "Portal", "C1"));
            Assert.Empty(dbo.GetCCDErrorList(pat, "PR1", "001", "002", "Clinical", "Portal").Rows);
            string end = DBOperation.DB_Cur_Date_Fetch(cs).AddSeconds(1).ToString("yyyy-MM-dd HH:mm:ss");
            // The date search spans all patients, so Single picks this test's row by PatID and
            // fails if there is none or more than one.
            DataRow found = dbo.GetCCDErrorData("Clinical", "Portal", start.ToString("yyyy-MM-dd HH:mm:ss"), end, "001", "002")
                .Rows.Cast<DataRow>().Single(r => r["PatID"].ToString() == pat);
            // Assert.Equal compares object values, so the column must hold the string "1" and not
            // a number or a bool.
            Assert.Equal("1", found["IsResolved"]);
        }

        [Fact]
        public void ImportedOutsideDocumentIsListedReadAndMarked()
        {
            // The sample file lives in a shared folder that is a sibling of the fixture's root.
            string sample = Path.Combine(root, "..", "shared", "samples", "sampleCCD.xml");
            string xml = File.ReadAllText(sample);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            CDADocImport import = new CDADocImport(cs);
            // Only the first recordTarget element's markup is passed; the call reports one
            // inserted row.
            Assert.Equal(1, import.insertRecordTarget(doc.GetElementsByTagName("recordTarget")[0].OuterXml));
            // The import returns a DataSet, and the new document's UniqID is read from the first
            // row of its first table.
            string id = import.insertimportoutsideccd(xml).Tables[0].Rows[0]["UniqID"].ToString();
            DAL_OutSideCCD outside = new DAL_OutSideCCD(cs);
            Assert.Contains(id, Column(outside.GetOutSideCCDPatientList(), "UniqID"));
            // The stored document XML comes back exactly as it was read from the file.
            Assert.Equal(xml, outside.GetOutSideCCDDataList(id).Rows[0]["DocumentXml"]);
            Assert.Contains(id, Column(outside.GetOutSideCCDSuccessPendingDataList("1"), "UniqID"));
            // Single requires exactly one Allergy row of this import that is not yet inserted.
            string autoId = Column(outside.GetOutSideCCDNoInsertedData(id, "Allergy"), "AutoID").Single();
            Assert.Equal(1, outside.UpdateNotInsertedOutSideCCDData("Allergy", id, autoId));
            // Once that row has been marked, it no longer shows up as not inserted.
            Assert.Empty(outside.GetOutSideCCDNoInsertedData(id, "Allergy").Rows);
        }

        [Fact]
        public void StoredProcedureForDmlFillsItsOutputParameter()
        {
            DBOperation dbo = new DBOperation(cs);
            string pat = NewId();
            // An Int output parameter of size 4; outputValue is read after the call to get the new
            // ErrorID.
            OutputSqlVar errorId = new OutputSqlVar { dbType = SqlDbType.Int, direction = ParameterDirection.Output, size = 4 };
            // Keys carry no "@" prefix, and the 5000-character description must not stop the
            // insert from running.
            Hashtable args = new Hashtable { { "PatID", pat }, { "ErrorDesc", new string('x', 5000) }, { "ErrorID", errorId } };
            dbo.ExecuteStoredProcedureForDML("EP_CCD_Insert_ErrorLog", ref args, 1);
            // Null filters leave only PatID to match, so the single row found must be the one
            // whose id came back through the output parameter.
            Assert.Equal(new[] { errorId.outputValue }, Column(dbo.GetCCDErrorList(pat, null, null, null, null, null), "ErrorID"));
        }

        [Fact]
        public void CommittedTransactionKeepsItsRowAndRolledBackOneDoesNot()
        {
            DBOperation dbo = new DBOperation(cs);
            string pat = NewId();
            using (SqlConnection conn = new SqlConnection(cs))
            {
                conn.Open();
                // The same connection runs two transactions in turn, the first committed and the
                // second rolled back.
                foreach (bool commit in new[] { true, false })
                {
                    SqlTransaction tran = conn.BeginTransaction();
                    // The command gets no connection of its own; the call below runs it through
                    // the transaction it is given.
                    SqlCommand insert = new SqlCommand("EP_CCD_Insert_ErrorLog") { CommandType = CommandType.StoredProcedure };
                    insert.Parameters.AddWithValue("@PatID", pat);
                    insert.Parameters.AddWithValue("@Comment", commit ? "kept" : "dropped");
                    Assert.Equal(1, dbo.ExecuteNonQuery(insert, tran));
                    if (commit)
                        tran.Commit();
                    else
                        tran.Rollback();
                }
            }
            // The read happens after the connection has been closed and uses plain SQL, so only
            // committed data can be seen.
            SqlCommand select = new SqlCommand("SELECT Comment FROM CCD_ErrorLog WHERE PatID = @pat");
            select.Parameters.AddWithValue("@pat", pat);
            // Only the committed comment remains; the rolled-back insert leaves no row.
            Assert.Equal(new[] { "kept" }, Column(dbo.Execute(select), "Comment"));
        }

        [Fact]
        public void BulkInsertedRowsComeBackThroughDynamicQueryUnlessHidden()
        {
            DBOperation dbo = new DBOperation(cs);
            string code = NewId();
            DataTable modules = new DataTable();
            modules.Columns.Add("Module");
            modules.Columns.Add("SectionCode");
            // Column names and types match the target table, so the bulk copy can map them by
            // name.
            modules.Columns.Add("active", typeof(bool));
            modules.Columns.Add("Hidden", typeof(bool));
            modules.Rows.Add("Shown" + code, code, true, false);
            modules.Rows.Add("Hidden" + code, code, true, true);
            dbo.BulkInsert(modules, "CCD_Module");
            // Filtering on SectionCode returns the shown module but not the hidden one.
            Assert.Equal(new[] { "Shown" + code }, Column(dbo.GetDataByDynamicQuery("Module", null, "CCD_Module", "SectionCode", code), "Module"));
            // The XML listing names each element after the alias "m", writes booleans as 1, and
            // does include the hidden row.
            Assert.Contains("<m Module=\"Hidden" + code + "\" SectionCode=\"" + code + "\" active=\"1\" Hidden=\"1\"/>",
                dbo.GetXmlByTableNameAndAlias("CCD_Module", "m", "Module"));
        }

        [Fact]
        public void CreateFileNamesTheFileFromTheDatabaseClock()
        {
            // The trailing separator is needed because paths are built by plain concatenation,
            // such as dir + name.
            string dir = Path.Combine(Path.GetTempPath(), NewId()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            string xslt = dir + "referral.xslt";
            // An empty stylesheet is enough, since the file content is checked to be written
            // unchanged.
            File.WriteAllText(xslt, "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"/>");
            // The lower bound is one second early because the file name holds only whole seconds.
            DateTime before = DBOperation.DB_Cur_Date_Fetch(cs).AddSeconds(-1);
            string name = new CDACommon(cs).CreateFile("<ClinicalDocument/>", "Smith", xslt, dir);
            DateTime after = DBOperation.DB_Cur_Date_Fetch(cs);
            // The name is "Ref_", the given name, "_", then 14 digits, for example
            // Ref_Smith_06302024153000.xml.
            Assert.Matches("^Ref_Smith_[0-9]{14}\\.xml$", name);
            // "Ref_Smith_" is 10 characters long, so Substring(10, 14) takes the stamp, such as
            // 06302024153000, which parses as June 30 2024 15:30:00.
            Assert.InRange(DateTime.ParseExact(name.Substring(10, 14), "MMddyyyyHHmmss", CultureInfo.InvariantCulture), before, after);
            Assert.Equal("<ClinicalDocument/>", File.ReadAllText(dir + name));
            // Deleting recursively also removes the stylesheet and the created file.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void UnknownProcedureRaisesSqlException()
        {
            SqlException e = Assert.Throws<SqlException>(() => new DBOperation(cs).GetDataByStoredProcedureCall("EP_NoSuchProcedure", new Hashtable()));
            // 2812 is the SQL Server error number for a stored procedure that cannot be found.
            Assert.Equal(2812, e.Number);
        }
    }
}
