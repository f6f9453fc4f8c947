/*
 * Builds a temporary web folder holding the example Web.config and Check.ashx plus an Attachments
 * folder, starts it with WebHost, and asks Check.ashx about three files.
 */
using System.IO;
using CCD.Example;
using Xunit;

namespace CCD.Tests
{
    // Job 10: CheckXMlTypeofCCD inside a real ASP.NET request to example/web/Check.ashx.
    public class WebTests
    {
        [Fact]
        public void AttachedFileIsACcdOnlyWhenItsCodeSaysSo()
        {
            string root = SqlServerFixture.RepositoryRoot();
            string web = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(web, "Attachments"));
            foreach (string file in new[] { "Web.config", "Check.ashx" })
                File.Copy(Path.Combine(root, "example", "web", file), Path.Combine(web, file));
            // The sample CCD comes from a shared folder beside the repository root, not inside it.
            File.Copy(Path.Combine(root, "..", "shared", "samples", "sampleCCD.xml"), Path.Combine(web, "Attachments", "ccd.xml"));
            // A minimal well-formed ClinicalDocument whose code differs from the sample's, so the
            // handler must answer False.
            File.WriteAllText(Path.Combine(web, "Attachments", "referral.xml"),
                "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><code code=\"57133-1\"/></ClinicalDocument>");
            // The same CCD is placed outside Attachments; asking for it through ../ must still
            // give False.
            File.Copy(Path.Combine(web, "Attachments", "ccd.xml"), Path.Combine(web, "outside.xml"));

            WebHost host = WebHost.Start(web);
            Assert.Equal("True", host.Get("Check.ashx", "file=ccd.xml"));
            Assert.Equal("False", host.Get("Check.ashx", "file=referral.xml"));
            Assert.Equal("False", host.Get("Check.ashx", "file=../outside.xml"));
        }
    }
}
