/*
 * Exercises the client Utilities. The XML serialization and SOAP envelope extensions are tested,
 * along with a generated schema class, RetryPolicyManager, the JSON language resource lookup and
 * SmBiosStructure parsing. ProxyUtility, FolderPath's per-feature paths, and the registry-backed
 * RegistryUtility and ProjectDetails are tested too. The language test writes files under the
 * output folder's Resource directory. The registry test clears the local-machine keys before and
 * after it runs. Both depend on the assembly-wide setting in TestEnvironment that runs tests one
 * at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.XmlSchemaDefinition.Generated;
using Xunit;

namespace Torritix.DordeTor.Client.Tests
{
    public class UtilitiesTests
    {
        /// <summary>
        /// XmlSerializer needs public types; the root name matches the element in the SOAP bodies
        /// below.
        /// </summary>
        [XmlRoot("Settings")]
        public class Settings
        {
            public string Name { get; set; }

            public int Count { get; set; }
        }

        [Fact]
        public void XmlRoundTripsAndReadsSoapBodies()
        {
            // With both flags set, the output carries no xmlns declarations.
            string xml = new Settings { Name = "agent", Count = 3 }.ToSerializedXml(true, true);

            Assert.DoesNotContain("xmlns", xml);
            Assert.True(xml.TryXmlDeserialize(out Settings settings));
            Assert.Equal(3, settings.Count);
            // A root element that doesn't match returns false instead of throwing.
            Assert.False("<Other />".TryXmlDeserialize(out Settings _));

            const string soap = "<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/'><s:Body>"
                + "<Settings xmlns=\"urn:agent\"><Name>soap</Name><Count>7</Count></Settings></s:Body></s:Envelope>";
            // The body element sits in a default namespace that Settings doesn't declare, yet the
            // parse accepts it.
            Assert.True(soap.TryParseSoapEnvelope(out Settings fromSoap));
            Assert.Equal("soap", fromSoap.Name);
            // A prefixed body element in the same namespace parses too.
            Assert.True(("<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/'><s:Body>"
                + "<a:Settings xmlns:a='urn:agent'><a:Name>soap</a:Name><a:Count>7</a:Count></a:Settings></s:Body></s:Envelope>").TryParseSoapEnvelope(out Settings prefixed));
            Assert.Equal(7, prefixed.Count);
            // An envelope outside the SOAP envelope namespace gives false.
            Assert.False("<s:Envelope xmlns:s='urn:other' />".TryParseSoapEnvelope(out Settings _));
            // Both the default and the prefixed namespace declarations are removed.
            Assert.Equal("<a><b /></a>", XmlExtensions.RemoveXmlNamespaces("<a xmlns='urn:x'><b xmlns:p=\"urn:y\" /></a>"));
        }

        [Fact]
        public void GeneratedSchemaClassSerializes()
        {
            // XmlSerializer writes InstallDate only when InstallDateSpecified is true.
            var update = new DCSA_Summary_LogSoftware_InventoryUpdate { Name = "Agent", Index = "2", InstallDate = new DateTime(2026, 1, 2), InstallDateSpecified = true };

            string xml = update.ToSerializedXml();

            Assert.Contains("<Index>2</Index>", xml);
            // The date has unspecified kind, so it is written without a time-zone offset.
            Assert.Contains("<InstallDate>2026-01-02T00:00:00</InstallDate>", xml);
            Assert.True(xml.TryXmlDeserialize(out DCSA_Summary_LogSoftware_InventoryUpdate back));
            Assert.Equal("Agent", back.Name);
        }

        [Fact]
        public void RetryPolicyRetriesWhileTheConditionHolds()
        {
            int calls = 0;
            var seen = new List<int>();

            // Each call increments calls, so the first attempt returns 1, which meets the
            // condition. The pre-retry handler records count 1 and returns true; the retried value
            // 2 goes through the post-retry handler to become 20, which fails the condition and
            // ends retrying.
            int result = RetryPolicyManager.ExecuteAsync(() => ++calls, options =>
            {
                options.RetryWhen((output, count) => output < 10).RetryAttempts(3);
                options.RetryInterval = TimeSpan.Zero;
                options.PreRetryHandler = (output, count) => { seen.Add(count); return count != 2; };
                options.PostRetryHandler = (output, count) => output * 10;
            }).GetAsyncResult();

            // Attempt 1 gives 2*10; the condition stops there.
            Assert.Equal(20, result);
            Assert.Equal(new[] { 1 }, seen);

            calls = 0;
            // With a condition that always holds and 3 attempts, the action runs once plus three
            // retries, returning 4.
            Assert.Equal(4, RetryPolicyManager.ExecuteAsync(() => ++calls, options => options.RetryWhen((o, c) => true).RetryAttempts(3).RetryInterval = TimeSpan.Zero).GetAsyncResult());

            calls = 0;
            // Without RetryWhen, nothing is retried and the first result, 1, comes back.
            Assert.Equal(1, RetryPolicyManager.ExecuteAsync(() => ++calls, options => options.RetryAttempts(3)).GetAsyncResult());
            // A null action raises ArgumentNullException, surfaced through GetAsyncResult.
            Assert.Throws<ArgumentNullException>(() => RetryPolicyManager.ExecuteAsync<int>(null).GetAsyncResult());
        }

        [Fact]
        public void LanguageFileIsReadAndFallsBackToEnglish()
        {
            // The lookup reads from Resource under the output folder, one sub-folder per culture.
            string resource = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource");
            Directory.CreateDirectory(Path.Combine(resource, "de-DE"));
            Directory.CreateDirectory(Path.Combine(resource, "en-US"));
            File.WriteAllText(Path.Combine(resource, "de-DE", "Test.json"), "{\"Title\":\"Installieren\"}");
            File.WriteAllText(Path.Combine(resource, "en-US", "Test.json"), "{\"Title\":\"Install\",\"Count\":2}");

            Assert.Equal("Installieren", JsonResourseManagerHelper.GetJsonResourseManager("de-DE", "Test.json").GetLocalValue("Title"));
            // No xx-XX folder exists, so the lookup falls back to en-US.
            IJsonResourceManager fallback = JsonResourseManagerHelper.GetJsonResourseManager("xx-XX", "Test.json");
            Assert.Equal("Install", fallback.GetLocalValue("Title"));
            // A numeric JSON value comes back as its text; a missing key gives an empty string.
            Assert.Equal("2", fallback.GetLocalValue("Count"));
            Assert.Equal(string.Empty, fallback.GetLocalValue("Missing"));

            File.WriteAllText(Path.Combine(resource, "en-US", "Other.json"), "{\"Title\":\"Other\"}");
            // A second file name in the same culture folder is read on its own.
            Assert.Equal("Other", JsonResourseManagerHelper.GetJsonResourseManager("en-US", "Other.json").GetLocalValue("Title"));
        }

        [Fact]
        public void SmBiosStructureReadsItsHeaderAndStrings()
        {
            // Type 2 (base board), length 8, handle 0x0102, serial number at string 2.
            byte[] table = { 0x02, 0x08, 0x02, 0x01, 0x01, 0x00, 0x00, 0x02 };
            // Two NUL-terminated strings, then the extra NUL that ends the string set.
            byte[] strings = Encoding.ASCII.GetBytes("Torritix\0CN/ABC1234/01\0\0");
            // A trailing 0x7F lets the test check where the reader stops.
            var reader = new BinaryReader(new MemoryStream(Combine(table, strings, new byte[] { 0x7F })));

            // The constructor is handed the reader after the first byte has been read.
            reader.ReadByte();
            var structure = new SmBiosStructure(reader);

            Assert.Equal(2, structure.Type);
            Assert.Equal(0x0102, structure.Handle);
            // Header keeps the formatted bytes, so index 7 gives string number 2.
            Assert.Equal("CN/ABC1234/01", structure.GetStringByIndex(structure.Header[7]));
            Assert.Equal("Torritix", structure.GetStringByIndex(1));
            // An index past the last string gives null.
            Assert.Null(structure.GetStringByIndex(3));
            // The reader is left exactly after the double NUL.
            Assert.Equal(0x7F, reader.ReadByte());

            var truncated = new BinaryReader(new MemoryStream(new byte[] { 0x02, 0x08, 0x02 }));
            truncated.ReadByte();
            // Too few bytes for a header makes the constructor throw.
            Assert.ThrowsAny<Exception>(() => new SmBiosStructure(truncated));

            // There is no WMI here, so the service tag comes back empty instead of throwing.
            Assert.Equal(string.Empty, ExtensionUtility.GetServiceTag());
        }

        [Fact]
        public void ProxySettingsBecomeAWebProxy()
        {
            // The Direct option gives null even when an address is set, and so does a null proxy.
            Assert.Null(ProxyUtility.ConvertProxyToWebProxy(new Proxy { ProxyOption = EProxyOption.Direct, ProxyAddress = "proxy" }));
            Assert.Null(ProxyUtility.ConvertProxyToWebProxy(null));

            WebProxy plain = ProxyUtility.ConvertProxyToWebProxy(new Proxy { ProxyOption = EProxyOption.Manual, ProxyAddress = "proxy.corp%2Elocal", ProxyPort = 8080 });
            // The percent-encoded dot is unescaped, and an http scheme is added in front of the
            // host.
            Assert.Equal(new Uri("http://proxy.corp.local:8080/"), plain.Address);
            // No user name means no credentials.
            Assert.Null(plain.Credentials);

            WebProxy noPassword = ProxyUtility.ConvertProxyToWebProxy(new Proxy { ProxyOption = EProxyOption.Manual, ProxyAddress = "http://proxy", ProxyPort = 3128, ProxyUserName = "alice" });
            // A user name without a password also gives no credentials.
            Assert.Null(noPassword.Credentials);

            WebProxy withDomain = ProxyUtility.ConvertProxyToWebProxy(new Proxy { ProxyOption = EProxyOption.Manual, ProxyAddress = "proxy", ProxyPort = 3128, ProxyDomain = "CORP", ProxyUserName = "CORP\\alice", ProxySecretCode = "pw" });
            var credential = (NetworkCredential)withDomain.Credentials;
            // The domain prefix is stripped from the user name, and ProxyDomain fills the
            // credential's domain.
            Assert.Equal("alice", credential.UserName);
            Assert.Equal("pw", credential.Password);
            Assert.Equal("CORP", credential.Domain);

            WebProxy noDomain = ProxyUtility.ConvertProxyToWebProxy(new Proxy { ProxyOption = EProxyOption.Manual, ProxyAddress = "proxy", ProxyPort = 3128, ProxyUserName = "alice", ProxySecretCode = "pw" });
            // Without ProxyDomain, the domain is empty rather than null.
            Assert.Equal(string.Empty, ((NetworkCredential)noDomain.Credentials).Domain);
        }

        [Fact]
        public void FolderPathGivesEachFeaturesFolder()
        {
            string data = Path.Combine("pd", "DordeTor");

            Assert.Equal(Path.Combine(data, "logs", "SoftwareActivity", "ToolKit"), FolderPath.GetFolderPath(EFeaurePath.ToolKit, data));
            Assert.Equal(Path.Combine(data, "logs", "HardwareActivity"), FolderPath.GetFolderPath(EFeaurePath.Hardware, data));
            // AddOn and DownloadsAddons map to the same folder.
            Assert.Equal(FolderPath.GetFolderPath(EFeaurePath.AddOn, data), FolderPath.GetFolderPath(EFeaurePath.DownloadsAddons, data));
            Assert.Equal(Path.Combine(data, "UpdatePackage", "log"), FolderPath.GetFolderPath(EFeaurePath.BDBDupLogs, data));
            // ToolKitLogs has no mapping here and yields null.
            Assert.Null(FolderPath.GetFolderPath(EFeaurePath.ToolKitLogs, data));
            Assert.Equal(Path.Combine("agents", "Torritix", "Bradbury API Sub Agent"), FolderPath.GetSubAgentsPath(ESubAgentsPath.BradburyAPISubAgent, "agents"));
            Assert.Equal(Path.Combine("agents", "CoreServices.Client"), FolderPath.GetSubAgentsPath(ESubAgentsPath.CoreServicesClient, "agents"));
            Assert.Equal(Path.Combine("rem", "log", "diskmgmt"), FolderPath.GetSARemediationPath(ESaRemediationPath.SosInstallerToolLog, "rem"));
            Assert.Equal(Path.Combine("sre", "HashDB"), FolderPath.GetSREPath(EFeaurePath.SREHashDb, "sre"));
            // GetSREPath answers only for some features; SRE itself gives null.
            Assert.Null(FolderPath.GetSREPath(EFeaurePath.SRE, "sre"));
            string agents = Path.Combine("x", "FrameworkAgents");
            Assert.Equal(Path.Combine(agents, "RenvoVex.exe"), FolderPath.GetExecutableFilePath(EFeaurePath.Installer, agents));
            // A base path that already ends in FrameworkAgents isn't extended again, so both base
            // paths give the same file.
            Assert.Equal(Path.Combine("x", "FrameworkAgents", "RenvoVex.exe"), FolderPath.GetExecutableFilePath(EFeaurePath.Installer, "x"));
        }

        [Fact]
        public void RegistryValuesAndProjectTypeAreRead()
        {
            // Starts with no keys, so the fallbacks are tested first.
            TestEnvironment.ClearRegistry();
            try
            {
                var registry = new RegistryUtility();
                // Without keys, a lookup returns null and FetchProjectType falls back to Consumer.
                Assert.Null(registry.GetPropertyValue("Version", null));
                Assert.Equal(EProjectType.Consumer.ToString(), ProjectDetails.FetchProjectType());

                TestEnvironment.SetRegistryValue("SOFTWARE\\Torritix\\DordeTorAgent", "Version", "4.1.0.7");
                TestEnvironment.SetRegistryValue("SOFTWARE\\Torritix\\DordeTorAgent", "ProjectType", "Commercial");
                TestEnvironment.SetRegistryValue("SOFTWARE\\Torritix\\DordeTor ProManage", "Version", "2.0");

                // A null key path reads the same agent key that the next line names explicitly.
                Assert.Equal("4.1.0.7", registry.GetPropertyValue("Version", null));
                Assert.Equal("4.1.0.7", registry.GetPropertyValue("Version", "SOFTWARE\\Torritix\\DordeTorAgent"));
                // A key path with the HKEY_LOCAL_MACHINE prefix is accepted as well.
                Assert.Equal("2.0", registry.GetPropertyValue("Version", "HKEY_LOCAL_MACHINE\\SOFTWARE\\Torritix\\DordeTor ProManage"));
                Assert.NotNull(registry.GetBaseRegistryValue().OpenSubKey("SOFTWARE\\Torritix\\DordeTor ProManage"));
                Assert.Equal("Commercial", ProjectDetails.FetchProjectType());
                // FetchProjectType picks up the registry value, but FindProjectType still gives
                // Consumer, so it doesn't take the value from there.
                Assert.Equal(EProjectType.Consumer.ToString(), ProjectDetails.FindProjectType());
            }
            finally
            {
                // Removes the keys written above so later tests start without them.
                TestEnvironment.ClearRegistry();
            }
        }

        /// <summary>
        /// Joins the arrays in the order given.
        /// </summary>
        private static byte[] Combine(params byte[][] parts)
        {
            var stream = new MemoryStream();
            foreach (byte[] part in parts)
            {
                stream.Write(part, 0, part.Length);
            }

            return stream.ToArray();
        }
    }
}
