/*
 * Exercises ZipUtility on fresh folders from TestEnvironment.NewFolder. It covers packaging a
 * folder tree, gzip and single-file packages, and a compress-then-extract round trip. Results are
 * read back with System.IO.Packaging, GZipStream or ZipUtility's own extractor, so each test
 * checks the content and not only that a path came back.
 */
using System.IO;
using System.IO.Compression;
using System.IO.Packaging;
using System.Linq;
using Torritix.DordeTor.Client.Utilities;
using Xunit;

namespace Torritix.DordeTor.Client.Tests
{
    public class ZipUtilityTests
    {
        [Fact]
        public void CompressFolderPacksEveryFileUnderItsRelativeName()
        {
            string root = Path.Combine(TestEnvironment.NewFolder(), "Logs");
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            File.WriteAllText(Path.Combine(root, "install log.txt"), "log");
            File.WriteAllText(Path.Combine(root, "sub", "details.xml"), "<a/>");

            string zip = ZipUtility.CompressFolder(root);

            using (Package package = Package.Open(zip, FileMode.Open, FileAccess.Read))
            {
                // Parts are keyed by URI. The expected names show a space in a file name becoming
                // an underscore and a subfolder kept as a path segment. The content type follows
                // the extension.
                var parts = package.GetParts().ToDictionary(part => part.Uri.OriginalString, part => part.ContentType);
                Assert.Equal("text/plain", parts["/install_log.txt"]);
                Assert.Equal("text/xml", parts["/sub/details.xml"]);
            }
        }

        [Fact]
        public void GZipPackageAndCompressFileKeepTheContent()
        {
            string folder = TestEnvironment.NewFolder();
            string file = Path.Combine(folder, "report.txt");
            File.WriteAllText(file, "report body");

            string gzip = ZipUtility.GZipPackage(file);
            using (var reader = new StreamReader(new GZipStream(File.OpenRead(gzip), CompressionMode.Decompress)))
            {
                Assert.Equal("report body", reader.ReadToEnd());
            }

            string package = ZipUtility.CompressFile(file, folder);
            // Only the CustomerUpload_ prefix is checked, since the test fixes nothing else about
            // the returned name.
            Assert.Contains("CustomerUpload_", package);
            Assert.Equal("report body", ZipUtility.ExtractFileContentFromZip(package, "report.txt").ToString());
            // A null path yields an empty string rather than an exception.
            Assert.Equal(string.Empty, ZipUtility.GZipPackage(null));
        }

        [Fact]
        public void CompressDirectoryRoundTripsAndRetriesAFailure()
        {
            string folder = TestEnvironment.NewFolder();
            string source = Path.Combine(folder, "source");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "a.txt"), "line 1\nline 2");
            string zip = Path.Combine(folder, "out.zip");

            Assert.True(ZipUtility.CompressDirectory(source, zip));
            Assert.True(ZipUtility.ExtractToDirectory(zip, Path.Combine(folder, "extracted")));
            Assert.Equal("line 1\nline 2", File.ReadAllText(Path.Combine(folder, "extracted", "a.txt")));
            Assert.Equal("line 1line 2", ZipUtility.ExtractFileContentFromZip(zip, "a.txt").ToString());
            Assert.Equal(string.Empty, ZipUtility.ExtractFileContentFromZip(zip, "missing.txt").ToString());

            // The destination now exists, so every attempt fails and the retries end in false.
            Assert.False(ZipUtility.CompressDirectory(source, zip));
            // An empty destination path also makes extraction return false instead of throwing.
            Assert.False(ZipUtility.ExtractToDirectory(zip, string.Empty));
        }
    }
}
