using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace CCD.Tests
{
    // Runs the CCD web service stand-in (stubs/ccd-api, built with this project) on port 5081, the
    // port of ApiCCDUrl in App.config, while a test class uses it.
    public sealed class CcdApiFixture : IDisposable
    {
        readonly Process server;

        public CcdApiFixture()
        {
            DirectoryInfo bin = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // The stand-in is built in the test assembly's configuration (bin/<configuration>/net48).
            string exe = Path.Combine(SqlServerFixture.RepositoryRoot(), "stubs", "ccd-api", "bin", bin.Parent.Name, "net48", "ccd-api.exe");
            server = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + exe + "\" 5081") { UseShellExecute = false, RedirectStandardOutput = true } };
            ManualResetEventSlim ready = new ManualResetEventSlim();
            server.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("listening on")) ready.Set(); };
            server.Start();
            server.BeginOutputReadLine();
            if (!ready.Wait(TimeSpan.FromSeconds(60)))
            {
                Dispose();
                throw new InvalidOperationException("The CCD web service stand-in did not start.");
            }
        }

        public void Dispose()
        {
            if (!server.HasExited)
                server.Kill();
            server.WaitForExit();
            server.Dispose();
        }
    }
}
