/*
 * Exercises the library's web-service path from end to end. CDACommon builds documents from the
 * sample patients that the service holds, and CDAApIMethods sends requests and turns the JSON
 * replies into DataTables. The tests also check that a failed request leaves an error row in the
 * database behind the SQL Server fixture's connection string. xUnit makes one instance of each
 * fixture for the class, so the service process and the database stay up across all tests. The
 * assertions rest on the fixed sample data: patient ids, codes, names and the 2023-01-01 to
 * 2024-06-30 range.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using CCD;
using CCD.DAL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CCD.Tests
{
    // Jobs 1, 2 and 4-6 against the CCD web service stand-in (stubs/ccd-api) and its sample
    // patients; errors are logged to the SQL Server stand-in.
    public class ApiTests : IClassFixture<CcdApiFixture>, IClassFixture<SqlServerFixture>
    {
        readonly string cs;

        /// <summary>
        /// Asking for the CcdApiFixture makes xUnit start the service process before the class's
        /// first test and stop it after the last one.
        /// </summary>
        public ApiTests(CcdApiFixture api, SqlServerFixture db)
        {
            cs = db.ConnectionString;
        }

        /// <summary>
        /// Reads one column of every row as strings, in row order, so whole columns can be
        /// compared; a DBNull cell becomes an empty string through ToString.
        /// </summary>
        static string[] Column(DataTable dt, string name)
        {
            return dt.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
        }

        /// <summary>
        /// Builds a clinical summary through CreateXml and returns element 0 of its result. The
        /// second argument joins client and facility, so CLA gives CLA001 and any other client,
        /// such as CLB, gives CLB002.
        /// </summary>
        static string Summary(string clientID, string patID, string patName)
        {
            return new CDACommon(null).CreateXml(clientID, clientID + (clientID == "CLA" ? "001" : "002"), "Clinical", "PR01", patID, patName, "001", "V1", null,
                "06/30/2024", "Service", "01/01/2023", "06/30/2024", "C1", "tester", false, "")[0];
        }

        /// <summary>
        /// Gives the two-column section list that GenerateCCD takes, with each named section marked
        /// IsTrue = 1; with no names, the table is empty.
        /// </summary>
        internal static DataTable Sections(params string[] names)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Section_Name");
            dt.Columns.Add("IsTrue");
            foreach (string name in names)
                dt.Rows.Add(name, "1");
            return dt;
        }

        [Fact]
        public void ClinicalSummaryHoldsThePatientsOwnData()
        {
            string ottoline = Summary("CLA", "P1001", "Ottoline Quillfeather");
            string barnaby = Summary("CLA", "P1002", "Barnaby Thistlewood");
            CdaDocumentTests.AssertValid(ottoline);
            foreach (string own in new[] { "Quillfeather", "Zoë", "Penicillin G", "314076", "44054006", "4548-4", "Never smoked tobacco", "Bring HbA1c below 7 percent" })
                Assert.Contains(own, ottoline);
            // Each of P1002's values must be in his document and absent from P1001's, so rows are
            // filtered by patient rather than merged.
            foreach (string own in new[] { "Thistlewood", "Amoxicillin", "197361", "195967001", "13457-7", "Smokes tobacco daily", "Stop smoking within six months" })
            {
                Assert.Contains(own, barnaby);
                Assert.DoesNotContain(own, ottoline);
            }
            // Phones stored with dashes: P1001's phone1, P1002's phone3.
            Assert.Contains("tel:+1(617)-555-0142", ottoline);
            Assert.Contains("tel:+1(617)-555-0189", barnaby);
            // P1004 has a given name alone, phone3 and e-mail without phone1 and phone2, and 24 note templates.
            string marigold = Summary("CLA", "P1004", "Marigold");
            foreach (string own in new[] { "<given>Marigold</given>", "tel:+1(617)-555-0166", "mailto:marigold@example.org", "Visit note 1<", "Visit note 24" })
                Assert.Contains(own, marigold);
            Assert.DoesNotContain("Quillfeather", barnaby);
            Assert.DoesNotContain("Penicillin", barnaby);
            Assert.Equal("NoSection", Summary("CLB", "P2001", "Cornelius Brackenridge"));
        }

        [Fact]
        public void DocumentOverARangeHasOnlyTheGivenSections()
        {
            CDACommon common = new CDACommon(null);
            // Only Allergy and Medication are requested, so problem text such as Type 2 diabetes
            // must be missing while allergy and medication text appear.
            string export = common.GenerateCCD("CLA", "CLA001", "Portability", "PR01", "P1001", "Ottoline Quillfeather", "001", null, "01/01/2023", "06/30/2024",
                Sections("Allergy", "Medication"), "Portal", "tester", "C1", "06/30/2024", false, "", false, true)[0];
            Assert.Contains("Export Summary", export);
            Assert.Contains("Zoë", export);
            Assert.Contains("Penicillin G", export);
            Assert.Contains("cinnamon supplement", export);
            Assert.DoesNotContain("Type 2 diabetes", export);
            // With the referral flag set and only the referral section requested, the document
            // must carry the section code 57133-1 and the referral text.
            string referral = common.GenerateCCD("CLA", "CLA001", "Clinical", "PR01", "P1001", "Ottoline Quillfeather", "001", null, "01/01/2023", "06/30/2024",
                Sections("Reason for Referral"), "Portal", "tester", "C1", "06/30/2024", false, "", true, false)[0];
            Assert.Contains("57133-1", referral);
            Assert.Contains("Ophthalmology referral", referral);
            // An empty section table gives the pair CCDMessage and null instead of a document.
            Assert.Equal(new[] { CDACommon.CCDMessage, null }, common.GenerateCCD("CLA", "CLA001", "Clinical", "PR01", "P1001", "Ottoline Quillfeather", "001", null,
                "01/01/2023", "06/30/2024", Sections(), "Portal", "tester", "C1", "06/30/2024", false, "", false, false));
        }

        [Fact]
        public void ServiceBuildsTheDocumentOrSaysWhyNot()
        {
            CDAApIMethods api = new CDAApIMethods(cs, "Clinical", "Service", "01/01/2023", "06/30/2024", "C1", "06/30/2024", "tester");
            // The section names travel comma-joined in one parameter; the reply holds the document
            // in base64 in element 0 and the error flag as the text False in element 1.
            string[] reply = api.GenerateCCD("CLA", "CLA001", "P1002", "001", "PR01", "Barnaby Thistlewood", "01/01/2023", "06/30/2024", "Clinical",
                "Problem List,Allergy", "Service", "tester", false, "", false, false);
            string xml = Encoding.UTF8.GetString(Convert.FromBase64String(reply[0]));
            Assert.Equal("False", reply[1]);
            Assert.Contains("Thistlewood", xml);
            Assert.Contains("Hyperlipidemia", xml);
            Assert.Contains("Shellfish", xml);
            // An ampersand in the patient name must reach the file name inside the document,
            // escaped as &amp;.
            Assert.Contains("EP_CCD_Barnaby &amp; Ann Thistlewood_", Encoding.UTF8.GetString(Convert.FromBase64String(api.GenerateCCD("CLA", "CLA001", "P1002", "001", "PR01",
                "Barnaby & Ann Thistlewood", "01/01/2023", "06/30/2024", "Clinical", "Allergy", "Service", "tester", false, "", false, false)[0])));
            // For an unknown patient, element 0 holds the service's error detail instead of
            // base64, and the flag is True.
            Assert.Equal(new[] { "Patient P9999 is not held by this service.", "True" }, api.GenerateCCD("CLA", "CLA001", "P9999", "001", "PR01", "Nobody",
                "01/01/2023", "06/30/2024", "Clinical", "Allergy", "Service", "tester", false, "", false, false));
        }

        [Fact]
        public void GenerationLogIsRecordedAndListed()
        {
            CDAApIMethods api = new CDAApIMethods(cs, "Clinical", "Service", "01/01/2023", "06/30/2024", "C1", "06/30/2024", "tester");
            // A fresh GUID gives file names that no earlier run can have logged, so the Contains
            // checks see only this run's row.
            string file = Guid.NewGuid().ToString("N");
            Assert.Equal(1, api.UpdateStatusinCCDLog("P1002", "CLA001", file + ".xml", file + ".html"));
            // The update takes client and facility joined as CLA001, while the listing takes them
            // apart; the other patient's list must not hold the row.
            Assert.Contains(file + ".xml", Column(api.CCDLogData("CLA", "001", "P1002"), "XMlFileName"));
            Assert.DoesNotContain(file + ".xml", Column(api.CCDLogData("CLA", "001", "P1001"), "XMlFileName"));
            Assert.Contains(file + ".html", Column(api.GetDataforCCDLog("P1002", "CLA", "001"), "HtmlFileName"));
        }

        [Fact]
        public void RepliesBecomeTablesAndAnErrorReplyIsLogged()
        {
            string url = ConfigurationManager.AppSettings["ApiCCDUrl"];
            CDAApIMethods api = new CDAApIMethods(cs, "Clinical", "Service", "01/01/2023", "06/30/2024", "C1", "06/30/2024", "tester");
            DateTime from = new DateTime(2023, 1, 1), to = new DateTime(2024, 6, 30);
            // Only P1002's rows that fall within the date range come back, in the order the
            // service sends them.
            Assert.Equal(new[] { "Pneumococcal conjugate PCV 13", "Hep B, adult" }, Column(api.FetchImmunizationData("P1002", "CLA", "001", from, to, "PR01"), "Vaccine"));
            // The third allergy has no status value, and the Column helper reads it as an empty
            // string.
            Assert.Equal(new[] { "Active", "Active", "" }, Column(api.FetchPatAllergyInformation("P1002", "CLA", "001", "", from, to, "PR01"), "Status"));
            Assert.False(api.IsError);
            // GetApiWithModel returns the raw reply text, so only its data array is turned into a
            // table here.
            string race = JObject.Parse(api.GetApiWithModel(url, "/race?RCGCode=2060-2&ClientID=CLA"))["data"].ToString(Formatting.None);
            Assert.Equal(new[] { "African" }, Column(api.JsonStringToDataTable(race), "RCGName"));
            // The typed overload parses an error reply into ErrorConfig, whose detail carries the
            // service's message.
            Assert.Equal("Patient P9999 is not held by this service.", api.GetApiWithModel<CDAApIMethods.ErrorConfig>(url + "/allergy?patientId=P9999", null).detail);

            // A random unknown id makes the request fail and gets its own log entries, so the
            // error list holds exactly this run's message.
            string pat = "P9" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The failure yields an empty table and sets IsError instead of throwing.
            Assert.Equal(0, api.FetchImmunizationData(pat, "CLA", "001", from, to, "PR01").Rows.Count);
            Assert.True(api.IsError);
            Assert.Equal(new[] { "Patient " + pat + " is not held by this service." },
                Column(new DBOperation(cs).GetCCDErrorList(pat, "PR01", "CLA", "001", "Clinical", "Service"), "ErrorDesc"));
        }
    }
}
