/*
 * Tests the download manager and the AutoUpdateWrapper over it against the shared test server. It
 * checks downloads through the proxy into the Temp and ProgramData locations, one failure status
 * for each kind of bad input, and cancelling a running download and then resuming from its partial
 * file. Each test instance writes under its own GUID-named relative folder, which Dispose removes
 * from both locations. Dispose also resets the server chunk delay that the cancel test raises. The
 * manager reports through its DownloadCompleted event, so the helpers wait on that event before
 * reading a result.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Torritix.DordeTor.Client.AutoUpdateUtilities;
using Torritix.DordeTor.Client.SecurityHelper;
using Xunit;
using Downloader = Torritix.DordeTor.Client.DownloadManager.DownloadManager;
using static Torritix.DordeTor.Client.DownloadManager.DownloadManagerConstant;
using Torritix.DordeTor.Client.DownloadManager;

namespace Torritix.DordeTor.Client.Tests
{
    public class DownloadTests : IDisposable
    {
        /// <summary>
        /// A relative path such as tests\&lt;32 hex digits&gt;, joined onto whichever base location
        /// a download uses.
        /// </summary>
        private readonly string _output = Path.Combine("tests", Guid.NewGuid().ToString("N"));

        public DownloadTests()
        {
            _ = TestServer.Instance;
        }

        public void Dispose()
        {
            // The server is shared, so a delay left in place would slow every later download.
            TestServer.Instance.ChunkDelayMilliseconds = 0;
            // Every test here writes to or creates this temp folder, so no existence check is
            // made; Directory.Delete would throw if it were missing.
            Directory.Delete(Path.Combine(Path.GetTempPath(), TempDirectory, _output), true);
            if (Directory.Exists(Path.Combine(DordeTorProgramDataDirectory, _output)))
            {
                Directory.Delete(Path.Combine(DordeTorProgramDataDirectory, _output), true);
            }
        }

        [Fact]
        public void FileDownloadsThroughTheProxyToTempAndProgramData()
        {
            var wrapper = new AutoUpdateWrapper();
            byte[] expected = File.ReadAllBytes(Path.Combine(TestServer.DataFolder, "DordeTorAgent.msi"));
            string file = Path.Combine(_output, "DordeTorAgent.msi");

            // The same relative file is saved once under each base location.
            Assert.True(wrapper.DownLoad(TestServer.CatalogAddress + "/DordeTorAgent.msi", EBaseLocation.Temp, file, TestServer.Proxy, new CertificateUtility()));
            Assert.True(wrapper.DownLoad(TestServer.CatalogAddress + "/DordeTorAgent.msi", EBaseLocation.ProgramData, file, TestServer.Proxy, new CertificateUtility()));

            // The Temp location resolves to the system temp path plus TempDirectory plus the
            // relative file.
            Assert.Equal(expected, File.ReadAllBytes(Path.Combine(Path.GetTempPath(), TempDirectory, file)));
            Assert.Equal(expected, File.ReadAllBytes(Path.Combine(DordeTorProgramDataDirectory, file)));
        }

        /// <summary>
        /// Four inputs, each with its expected status: a plain http URL gives InvalidUrl, a file
        /// the server lacks gives NotFound, an unknown host gives Failed, and a target path
        /// climbing out of the base folder gives InvalidPath.
        /// </summary>
        [Theory]
        [InlineData("http://dl.repairdesk.example/serviceability/catalog/DordeTorAgent.msi", "x.msi", EDownloadStatus.InvalidUrl)]
        [InlineData(TestServer.CatalogAddress + "/Missing.msi", "x.msi", EDownloadStatus.NotFound)]
        [InlineData("https://wrong.repairdesk.example/serviceability/catalog/DordeTorAgent.msi", "x.msi", EDownloadStatus.Failed)]
        [InlineData(TestServer.CatalogAddress + "/DordeTorAgent.msi", "../../../../../../escape.msi", EDownloadStatus.InvalidPath)]
        public void ErrorPathsEndInAFailureStatus(string url, string file, EDownloadStatus status)
        {
            string outputFile = Path.Combine(_output, file);
            // Creates the temp folder even when no download writes there, so the delete in Dispose
            // still finds it.
            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), TempDirectory, _output));
            // Starts from success, so the check below shows that the wrapper itself set
            // cabdownloadFailed.
            AutoUpdateConstants.ExitCodeReturned = AutoUpdateConstants.ExitCode.success;

            Assert.Equal(status, Download(NewDownloadManager(), url, outputFile).Status);
            Assert.False(new AutoUpdateWrapper().DownLoad(url, EBaseLocation.Temp, outputFile, TestServer.Proxy, new CertificateUtility()));
            Assert.Equal(AutoUpdateConstants.ExitCode.cabdownloadFailed, AutoUpdateConstants.ExitCodeReturned);
            // No output file is left behind after a failure.
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), TempDirectory, outputFile)));
        }

        [Fact]
        public void CancelStopsARunningDownloadAndAPartialFileResumes()
        {
            // 2,097,152 bytes from a Random seeded with 3, so the content is the same on every
            // run.
            var content = new byte[2 * 1024 * 1024];
            new Random(3).NextBytes(content);
            File.WriteAllBytes(Path.Combine(TestServer.CatalogFolder, "Large.msp"), content);
            string url = TestServer.CatalogAddress + "/Large.msp";
            string outputFile = Path.Combine(_output, "Large.msp");
            string partial = Path.Combine(Path.GetTempPath(), TempDirectory, outputFile + ".partial");
            // A 50 ms pause per chunk keeps the download running long enough to be cancelled
            // midway.
            TestServer.Instance.ChunkDelayMilliseconds = 50;

            var finished = new ManualResetEventSlim();
            ProgressEventArgs result = null;
            Downloader downloader = NewDownloadManager();
            // The handler is attached before DownLoad starts, so the completion cannot be missed.
            downloader.DownloadCompleted += (sender, args) => { result = args; finished.Set(); };
            downloader.DownLoad(url, EBaseLocation.Temp, outputFile, TestServer.Proxy);
            // Waits up to 30 seconds until the partial file holds data, so the cancel comes after
            // some bytes are saved.
            SpinWait.SpinUntil(() => File.Exists(partial) && new FileInfo(partial).Length > 0, 30000);

            // The window cancels through an instance of its own.
            NewDownloadManager().CancelDownload();

            Assert.True(finished.Wait(30000));
            Assert.Equal(EDownloadStatus.Cancelled, result.Status);
            long kept = new FileInfo(partial).Length;
            // The kept partial file is neither empty nor complete.
            Assert.InRange(kept, 1, content.Length - 1);

            TestServer.Instance.ChunkDelayMilliseconds = 0;
            Assert.True(new AutoUpdateWrapper().DownLoad(url, EBaseLocation.Temp, outputFile, TestServer.Proxy, new CertificateUtility()));
            Assert.Equal(content, File.ReadAllBytes(Path.Combine(Path.GetTempPath(), TempDirectory, outputFile)));
            // The resumed request asks for the range starting at the kept length. For example, a
            // 65536-byte partial gives bytes=65536-.
            Assert.Contains($"GET /serviceability/catalog/Large.msp bytes={kept}-", TestServer.Instance.Requests);
        }

        /// <summary>
        /// Each call builds a new manager with its real dependencies.
        /// </summary>
        private static Downloader NewDownloadManager()
        {
            return new Downloader(new CertificateUtility(), new LegacyHttpClientFactory(), new NetworkConnectionChecker(), new PartialFileManager(), new SaProjectTypeHelper());
        }

        /// <summary>
        /// Starts one download and waits up to 30 seconds for its DownloadCompleted arguments,
        /// failing the test on timeout.
        /// </summary>
        private static ProgressEventArgs Download(Downloader downloader, string url, string outputFile)
        {
            var finished = new ManualResetEventSlim();
            ProgressEventArgs result = null;
            downloader.DownloadCompleted += (sender, args) => { result = args; finished.Set(); };
            downloader.DownLoad(url, EBaseLocation.Temp, outputFile, TestServer.Proxy);
            Assert.True(finished.Wait(30000));
            return result;
        }
    }
}
