/*
 * Starts stubs/sql-server/sql_server.py under python3 on a free loopback port and blocks until the
 * script prints a line starting with "listening on". It then exposes a connection string for that
 * port. Dispose clears pooled client connections before killing the process. RepositoryRoot is
 * static, so other tests use it to find the repository without starting a server.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace CCD.Tests
{
    // Runs the SQL Server stand-in (stubs/sql-server) on a free loopback port while a test class
    // uses it.
    public sealed class SqlServerFixture : IDisposable
    {
        readonly Process server;

        // The repository root: the folder holding db/schema.sql.
        public string Root { get; }
        public string ConnectionString { get; }

        public static string RepositoryRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries' folder until one holds db/schema.sql; if no
            // ancestor does, dir becomes null and the loop throws.
            while (!File.Exists(Path.Combine(dir.FullName, "db", "schema.sql")))
                dir = dir.Parent;
            return dir.FullName;
        }

        public SqlServerFixture()
        {
            Root = RepositoryRoot();
            // Port 0 lets the operating system choose a free port; the listener is stopped at once
            // so the script can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = Process.Start(new ProcessStartInfo("python3", "stubs/sql-server/sql_server.py " + port)
            { WorkingDirectory = Root, UseShellExecute = false, RedirectStandardOutput = true });
            string line;
            // A null line means the script's output ended before it announced itself, for example
            // because it exited.
            while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on"))
            {
            }
            if (line == null)
                throw new InvalidOperationException("The SQL Server stand-in did not start.");
            ConnectionString = "Data Source=127.0.0.1," + port + ";Initial Catalog=CCD;User ID=sa;Password=x;Encrypt=false";
        }

        public void Dispose()
        {
            // Pooled connections still point at this server, so they are closed before it is
            // killed.
            SqlConnection.ClearAllPools();
            server.Kill();
            server.Dispose();
        }
    }
}
