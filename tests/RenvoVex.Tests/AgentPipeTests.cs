using System;
using System.IO.Pipes;
using System.Linq;
using System.Web.Script.Serialization;
using Microsoft.Win32;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.RenvoVex;
using Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using Torritix.DordeTor.Client.RenvoVex.ViewModel;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Stubs;
using Xunit;
using static Torritix.DordeTor.Client.AutoUpdateUtilities.AutoUpdateConstants;
using static Torritix.DordeTor.Client.Tests.ProgramState;

namespace Torritix.DordeTor.Client.Tests
{
    public class AgentPipeTests : IDisposable
    {
        private const string PipeName = "SACCommunicationPipe";
        /// <summary>
        /// Same path as RegistryUtility's default key, so the values written here are the ones
        /// GetPropertyValue reads when no path is given.
        /// </summary>
        private const string AgentKey = "SOFTWARE\\Torritix\\DordeTorAgent";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts its own server on the
        /// same name. The stub allows one server instance at a time, so the previous test's Dispose
        /// must have stopped its server first.
        /// </summary>
        private readonly AgentPipeServer _agent = new AgentPipeServer(PipeName);

        public AgentPipeTests()
        {
            Reset();
        }

        public void Dispose()
        {
            _agent.Dispose();
            Reset();
            // This flag is static and the takeover test sets it to true, so it is put back to
            // false here.
            CertificateUtility.CanSkipRevocationCheck = false;
        }

        [Fact]
        public void SettingsOfTheInstalledAgentAreTakenOver()
        {
            TestEnvironment.SetRegistryValue(AgentKey, ERegistryKey.FullPackageInstalled.ToString(), "True");
            // The agent holds the proxy as JSON. The assertions below check both that the raw
            // string is kept as UserProxy and that it is parsed into ManualProxy: address, port
            // 3128 and user "alice", with type userproxy.
            _agent.UserProxy = new JavaScriptSerializer().Serialize(new Proxy { ProxyOption = EProxyOption.Manual, ProxyAddress = "proxy.corp.example", ProxyPort = 3128, ProxyDomain = "CORP", ProxyUserName = "alice", ProxySecretCode = "pw" });
            _agent.PrivacySetting = false;
            _agent.CanSkipRevocationCheck = true;

            Resolve<IInstallerUtility>().GetExistingSettingsFromDB();

            Assert.Equal(_agent.UserProxy, InstallerConstants.UserProxy);
            Assert.False(InstallerConstants.PrivacySettings);
            Assert.True(CertificateUtility.CanSkipRevocationCheck);
            Assert.Equal(EProxyType.userproxy, InstallerConstants.ProxyType);
            Assert.Equal("proxy.corp.example", InstallerConstants.ManualProxy.ProxyAddress);
            Assert.Equal(3128, InstallerConstants.ManualProxy.ProxyPort);
            Assert.Equal("alice", InstallerConstants.ManualProxy.ProxyUserName);
        }

        [Fact]
        public void WithoutAnAgentTheSettingsStayAsTheyAre()
        {
            // Stops the stub first, so nothing serves the pipe. The client's request then ends in
            // "ERROR: Response failed", and the settings keep their reset values: no user proxy,
            // the same ManualProxy object and proxy type none.
            _agent.Dispose();
            TestEnvironment.SetRegistryValue(AgentKey, ERegistryKey.FullPackageInstalled.ToString(), "True");
            Proxy manualProxy = InstallerConstants.ManualProxy;

            Assert.Equal("ERROR: Response failed", Resolve<IInstallerUtility>().InvokeNamePipeClient(InstallerConstants.GetInstallerInitialSettings));
            Resolve<IInstallerUtility>().GetExistingSettingsFromDB();

            Assert.Null(InstallerConstants.UserProxy);
            Assert.Same(manualProxy, InstallerConstants.ManualProxy);
            Assert.Equal(EProxyType.none, InstallerConstants.ProxyType);
        }

        [Fact]
        public void ESupportReportsUiBusyWhileTheAgentsWindowIsUp()
        {
            IInstallerUtility installerUtility = Resolve<IInstallerUtility>();
            // The answer follows the stub's reply to IsUIRunningAutoupdateCheck, "false" and then
            // "true".
            Assert.False(installerUtility.CheckIfSAUIIsVisible());
            _agent.IsUIRunning = true;
            Assert.True(installerUtility.CheckIfSAUIIsVisible());

            InstallerConstants.ProcessArgs = EProcessArgument.esupport;
            TestEnvironment.SetRegistryValue(AgentKey, "Version", "4.2.0.5");
            productArray = CatalogProducts("Consumer");

            // With the window up, the call stops with uibusy, and the assertions below show that
            // the EULA flag was written as "TRUE" in the agent key all the same.
            Assert.False(Resolve<IInstaller>().InstallDordeTorAgent());
            Assert.Equal(ExitCode.uibusy, ExitCodeReturned);
            // Opens the 64-bit view, as RegistryUtility does, so the test reads the same key the
            // installer wrote.
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(AgentKey))
            {
                Assert.Equal("TRUE", key.GetValue(InstallerConstants.IsEulaAccepted));
            }

            _agent.IsUIRunning = false;
            // With the window down, the same setup gets past the busy answer and ends on the
            // version exit code instead.
            Assert.False(Resolve<IInstaller>().InstallDordeTorAgent());
            Assert.Equal(ExitCode.DordeTorAgentHigherVersionNotAvailable, ExitCodeReturned);
        }

        [Fact]
        public void ProgressAndProxyReachTheAgentIntact()
        {
            var serializer = new JavaScriptSerializer();
            IInstallerUtility installerUtility = Resolve<IInstallerUtility>();
            // The exit text carries spaces, hyphens and a negative number, so a match after the
            // round trip shows the message was neither split nor altered.
            string progress = serializer.Serialize(new EsupportProgressModel { Progress = 100, ExitCode = "mspinstallationfailed- ErrorCode -1603" });
            string proxy = serializer.Serialize(new Proxy { ProxyOption = EProxyOption.Manual, ProxyAddress = "proxy", ProxyPort = 8080 });

            installerUtility.InvokeNamePipeClient("SendProgress", new Arguments { Key = "Progress", Value = progress });
            installerUtility.InvokeNamePipeClient(InstallerConstants.SaveProxy, new Arguments { Key = "proxy", Value = proxy });
            // The second SaveProxy carries only LaunchUI. The stub keeps the saved proxy when
            // "proxy" is absent, so UserProxy still equals the first value.
            installerUtility.InvokeNamePipeClient(InstallerConstants.SaveProxy, new Arguments { Key = "LaunchUI", Value = "true" });

            // Single also proves that exactly one progress report reached the agent.
            var received = serializer.Deserialize<EsupportProgressModel>(_agent.ProgressReports.Single());
            Assert.Equal(100, received.Progress);
            Assert.Equal("mspinstallationfailed- ErrorCode -1603", received.ExitCode);
            Assert.Equal(proxy, _agent.UserProxy);
            Assert.True(_agent.LaunchUIRequested);
        }

        [Fact]
        public void ClientDropsAServerWhoseSignatureFails()
        {
            var extn = new CertificateUtilityExtn(new CertificateUtility());
            // The fixed SignFailed answer makes Connect drop the pipe, so IsConnected stays false.
            var unsigned = new CommunicationPipeClient(extn, PipeName) { SignatureVerifier = new FixedSignature(EReturnCode.SignFailed) };
            unsigned.Connect();
            Assert.False(unsigned.IsConnected);

            // Here the check can't name the server's process and answers Unknown, which is kept.
            var client = new CommunicationPipeClient(extn, PipeName);
            client.Connect();
            Assert.True(client.IsConnected);
            client.Disconnect();
            Assert.False(client.IsConnected);
        }

        /// <summary>
        /// Answers the code it was built with for any pipe, without looking at the stream.
        /// </summary>
        private sealed class FixedSignature : ICommunicationPipeSignatureVerifier
        {
            private readonly EReturnCode _answer;

            public FixedSignature(EReturnCode answer)
            {
                _answer = answer;
            }

            public EReturnCode IsNamePipeServerIsSignedByTorritix(NamedPipeClientStream pipeStream) => _answer;
        }
    }
}
