using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Hosting;
using CCD;

namespace CCD.Example
{
    // The caller's part: builds a clinical summary for a sample patient of the CCD web service
    // stand-in, reads it back, and records and lists the export in the SQL Server stand-in.
    //   example.exe CONNECTION-STRING      the summary, import and export log
    //   example.exe check WEBROOT FILE     CheckXMlTypeofCCD for FILE, in an ASP.NET request to WEBROOT/Check.ashx
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args[0] == "check")
            {
                Console.WriteLine(WebHost.Start(args[1]).Get("Check.ashx", "file=" + args[2]));
                return;
            }
            string connection = args[0];
            string[] summary = new CDACommon(connection).CreateXml("CLA", "CLA001", "Clinical", "PR01", "P1001", "Ottoline Quillfeather", "001", "V1", null,
                "06/30/2024", "Example", "01/01/2023", "06/30/2024", "C1", "example", false, "");
            string file = Path.GetFullPath("P1001-summary.xml");
            File.WriteAllText(file, summary[0]);
            Console.WriteLine("Wrote the clinical summary of P1001 to " + file + " (" + summary[0].Length + " characters)");

            CDADocImport import = new CDADocImport(connection);
            DataSet patient = import.GetPatientFromCCD(import.ImportCCDDoc(file));
            Console.WriteLine("Read back the patient: " + patient.Tables["given"].Rows[0]["given_Text"] + " " + patient.Tables["name"].Rows[0]["family"]);

            CDADocExport export = new CDADocExport(connection);
            export.ExportCCD("Export", "Sent", "Clinical summary", "example", "example", "CLA001", "P1001", "Referral", "Dr. Example",
                "Provider", "1 Main St", "Springfield", "IL", "62701", "5551234567", "", "PR01");
            foreach (DataRow row in export.SelectExportCCDData("CLA001", "P1001").Rows)
                Console.WriteLine("Export row: " + row["ETC_ID"] + " " + row["ETC_ACTION"] + " " + row["ETC_STATUS"] + " to " + row["ETC_ExportToName"] + " on " + row["ETC_CREATEDON"]);
        }
    }

    // Runs pages of a web folder in this process through ASP.NET's own hosting (Debian's xsp4
    // does not start on Mono 6.8). ASP.NET loads this class from the folder's bin/.
    public class WebHost : MarshalByRefObject
    {
        public static WebHost Start(string webRoot)
        {
            string bin = Path.Combine(Path.GetFullPath(webRoot), "bin");
            Directory.CreateDirectory(bin);
            foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(dll, Path.Combine(bin, Path.GetFileName(dll)), true);
            File.Copy(typeof(WebHost).Assembly.Location, Path.Combine(bin, "example.exe"), true);
            return (WebHost)ApplicationHost.CreateApplicationHost(typeof(WebHost), "/", Path.GetFullPath(webRoot));
        }

        public string Get(string page, string query)
        {
            StringWriter response = new StringWriter();
            HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, query, response));
            return response.ToString();
        }
    }
}
