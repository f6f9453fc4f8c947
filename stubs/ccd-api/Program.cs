// A stand-in for the CCD web service, for this project's tests and example. It answers every path
// that src/DAL/CDAApIMethods.cs requests from the sample patients in patients.json (one table per
// path, rows filtered by the ids and the date range in the query), and builds /generateccd with the
// project's own code. Usage: mono ccd-api.exe PORT (listens on 127.0.0.1:PORT).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using CCD;
using CCD.DAL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CcdApi
{
    class Program
    {
        // Query parameter (in any case) and the row field it filters.
        static readonly Dictionary<string, string> Ids = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "clientId", "clientId" }, { "facId", "facId" }, { "patientId", "patientId" }, { "PatID", "patientId" },
            { "providerId", "providerId" }, { "ProvID", "providerId" }, { "RCGCode", "RCGCode" }, { "ECGCode", "ECGCode" }
        };
        static readonly string[] From = { "fromDate", "Fromdt" }, To = { "ToDate", "Tilldate" };
        static JObject tables;

        class ApiError : Exception
        {
            public int Status; public string Title;
            public ApiError(int status, string title, string detail) : base(detail) { Status = status; Title = title; }
        }

        static void Main(string[] args)
        {
            string url = "http://127.0.0.1:" + int.Parse(args[0]);
            tables = (JObject)JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patients.json")))["tables"];
            // The document builder behind /generateccd reads its data from this service too.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove("ApiCCDUrl");
            config.AppSettings.Settings.Add("ApiCCDUrl", url);
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url + "/");
            listener.Start();
            Console.WriteLine("listening on " + url + "/");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                new Thread(() => Handle(ctx)) { IsBackground = true }.Start();
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            string body;
            try
            {
                body = Answer(ctx.Request.Url.AbsolutePath, Query(ctx.Request.RawUrl));
                ctx.Response.StatusCode = 200;
            }
            catch (Exception ex)
            {
                ApiError err = ex as ApiError ?? new ApiError(500, "Internal Server Error", ex.Message);
                if (!(ex is ApiError)) Console.Error.WriteLine(ex);
                ctx.Response.StatusCode = err.Status;
                body = new JObject { ["status"] = err.Status, ["title"] = err.Title, ["detail"] = err.Message }.ToString(Formatting.None);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        // The client joins unencoded values into the query, so a value may hold spaces and slashes;
        // a part without '=' is skipped. Id parameters are keyed by their row field; CPID carries
        // the clinic and the facility.
        static Dictionary<string, string> Query(string rawUrl)
        {
            Dictionary<string, string> q = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int start = rawUrl.IndexOf('?');
            if (start >= 0)
                foreach (string part in rawUrl.Substring(start + 1).Split('&'))
                {
                    int eq = part.IndexOf('=');
                    if (eq <= 0) continue;
                    string name = Uri.UnescapeDataString(part.Substring(0, eq));
                    q[Ids.TryGetValue(name, out string field) ? field : name] = Uri.UnescapeDataString(part.Substring(eq + 1));
                }
            if (q.TryGetValue("CPID", out string cpid))
            {
                q.Remove("CPID");
                q["clientId"] = cpid.Length >= 6 ? cpid.Substring(0, 3) : string.Empty;
                q["facId"] = cpid.Length >= 6 ? cpid.Substring(3, 3) : string.Empty;
            }
            return q;
        }

        static string Answer(string path, Dictionary<string, string> q)
        {
            foreach (KeyValuePair<string, string> kv in q)
                if (Ids.ContainsValue(kv.Key) && kv.Value == string.Empty)
                    throw new ApiError(400, "Bad Request", "The query gives no value for " + kv.Key + ".");
            string patient = Get(q, "patientId");
            if (patient != null && !tables["/fetchpatientinfo"]["rows"].Any(r => (string)r["patientId"] == patient))
                throw new ApiError(404, "Not Found", "Patient " + patient + " is not held by this service.");
            if (path.Equals("/generateccd", StringComparison.OrdinalIgnoreCase))
                return Generate(q);
            JObject table = (JObject)tables.Properties().FirstOrDefault(p => p.Name.Equals(path, StringComparison.OrdinalIgnoreCase))?.Value;
            if (table == null)
                throw new ApiError(404, "Not Found", "This service has no path " + path + ".");
            JArray rows;
            if (table["appendTo"] != null)
            {
                JObject row = new JObject();
                foreach (KeyValuePair<string, string> kv in q)
                    row[kv.Key] = kv.Value;
                row["LoggedOn"] = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                lock (tables) ((JArray)tables[(string)table["appendTo"]]["rows"]).Add(row);
                rows = new JArray(row);
            }
            else
            {
                DateTime? from = QueryDate(q, From), to = QueryDate(q, To);
                string dateField = (string)table["date"];
                lock (tables)
                    rows = new JArray(table["rows"].Where(r => q.All(kv => !Ids.ContainsValue(kv.Key) || r[kv.Key] == null || (string)r[kv.Key] == kv.Value)
                        && InRange((string)r[dateField ?? string.Empty], from, to)));
            }
            return new JObject { ["data"] = rows }.ToString(Formatting.None);
        }

        // Builds the document from the section names in ClinicalList (comma separated) and answers
        // the reply that CDAApIMethods.GenerateCCD reads: the XML in base64 and the error flag.
        static string Generate(Dictionary<string, string> q)
        {
            string client = Get(q, "clientId"), fac = Get(q, "facId"), patient = Get(q, "patientId");
            if (client == null || fac == null || patient == null)
                throw new ApiError(400, "Bad Request", "A document needs clientId, facid and PatID.");
            DataTable sections = new DataTable();
            sections.Columns.Add("Section_Name");
            sections.Columns.Add("IsTrue");
            foreach (string name in (Get(q, "ClinicalList") ?? string.Empty).Split(',').Select(s => s.Trim()).Where(s => s != string.Empty))
                sections.Rows.Add(name, "1");
            string[] doc = new CDACommon(null).GenerateCCD(client, client + fac, Get(q, "type"), Get(q, "providerId"), patient, Get(q, "PatName"), fac, null,
                Get(q, "FromDate"), Get(q, "ToDate"), sections, Get(q, "ccdGenFrom"), Get(q, "createdby"), Get(q, "ChartID"), Get(q, "ChartDate"),
                Flag(q, "notes"), Get(q, "MultipleChartID"), Flag(q, "IsReferralCCD"), Flag(q, "AllowFreeText"));
            if (doc[0] == null)
                throw new ApiError(500, "Internal Server Error", "No document could be built for patient " + patient + ".");
            if (!doc[0].StartsWith("<"))
                throw new ApiError(400, "Bad Request", doc[0]);
            return CDAApIMethods.GenerateJsonResult(Convert.ToBase64String(Encoding.UTF8.GetBytes(doc[0])), doc[1]);
        }

        static string Get(Dictionary<string, string> q, string name) => q.TryGetValue(name, out string v) ? v : null;

        static bool Flag(Dictionary<string, string> q, string name) => bool.TryParse(Get(q, name), out bool b) && b;

        static DateTime? QueryDate(Dictionary<string, string> q, string[] names)
        {
            foreach (string name in names)
                if (q.TryGetValue(name, out string v) && (DateTime.TryParse(v, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime d)
                    || DateTime.TryParse(v, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)))
                    return d;
            return null;
        }

        // A row without a date (or a table that names no date column) is in every range.
        static bool InRange(string value, DateTime? from, DateTime? to)
        {
            if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d)) return true;
            return (from == null || d.Date >= from.Value.Date) && (to == null || d.Date <= to.Value.Date);
        }
    }
}
