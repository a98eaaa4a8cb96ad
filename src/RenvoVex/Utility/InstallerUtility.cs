/*
 * Gathers the installer's helper operations around the shared static state in InstallerConstants.
 * Pipe calls go through the injected IInstallerUtilityExtn, and GetExistingSettingsFromDB turns
 * their replies into static proxy, privacy and revocation settings. CheckFullVersionInstalled and
 * SetDefaultSettings read ProjectTypeVal, so FindProjectType has to run first for them to see the
 * real project type. StartProcess launches child processes; for the prerequisite installer,
 * CommunicateWithPreReqInstaller writes the encrypted ManualProxy to its input and turns its
 * output lines into the static OnDownload and OnProgress events, so GetExistingSettingsFromDB must
 * come earlier for a stored proxy to be passed on. The remaining methods are stand-alone checks
 * and file helpers covering the OS version, disk space, WMI properties, zip packaging and JSON
 * output.
 */
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient;
using Torritix.DordeTor.Client.Utilities;
using Unity;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.IO.Packaging;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.Json;
using System.Text.Encodings.Web;
using System.Web.Script.Serialization;

namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    /// <summary>
    /// Provides common utility function for Uninstall and Install application.
    /// </summary>
    public class InstallerUtility : IInstallerUtility
    {

        private static readonly ILogger Logger = LogManager.GetLogger(typeof(InstallerUtility));
        /// <summary>
        /// Fallback returned by GetEncryptionKey whenever no key can be derived from the service
        /// tag.
        /// </summary>
        private const string Defaultkey = "REPLACE_WITH_32_CHAR_DEFAULT_KEY";
        /// <summary>
        /// Computed anew on every read, so each access queries the service tag and repeats the
        /// derivation; nothing is cached.
        /// </summary>
        public string Encryptionkey
        {
            get
            {
                return GetEncryptionKey();
            }
        }

        /// <summary>
        /// Represents an instance of type IInstallerUtilityExtn.
        /// handles PreReqInstaller execution and NamePipeClient invocation
        /// </summary>
        [Dependency]
        public IInstallerUtilityExtn InstallerUtilityExtn { get; set; }

        /// <summary>
        /// Represents an instance of type IEncryptionDecryption.
        /// handles all encryption and decryption logic.
        /// </summary>
        [Dependency]
        public IEncryptionDecryption EncryptionDecryption { get; set; }
        /// <summary>
        /// Invoke called communcate with DordeTor
        /// </summary>
        public string InvokeNamePipeClient(string methodName, Arguments args = null)
        {
            // The lock, the pipe's lifetime and error handling all live in the extension, which
            // returns an empty string when the call fails.
            return InstallerUtilityExtn.InvokeNamePipeClient(methodName, args);
        }

        /// <summary>
        /// Loads proxy, privacy and revocation-check settings into static state. The pipe is
        /// queried only when a full version counts as installed; otherwise the reply stays empty
        /// and no pipe call is made. Any exception is logged and swallowed, and statics assigned
        /// before it keep their values.
        /// </summary>
        public void GetExistingSettingsFromDB()
        {
            ClientRequest responseObj = null;
            string response = string.Empty;
            try
            {
                if (CheckFullVersionInstalled())
                {
                    SetDefaultSettings();
                    response = InvokeNamePipeClient(InstallerConstants.GetInstallerInitialSettings);
                }

                // A reply containing "error" anywhere, in any case, ends the method here, after
                // SetDefaultSettings has already applied the defaults.
                if (!string.IsNullOrEmpty(response) && response.ToLowerInvariant().Contains("error"))
                {
                    return;
                }

                JavaScriptSerializer js = new JavaScriptSerializer();
                responseObj = js.Deserialize<ClientRequest>(response);
                if (responseObj != null && responseObj.Response != null)
                {
                    // Each value comes from the first pair whose Key matches, and a missing key
                    // yields null. Convert.ToBoolean treats a null string as false, so a reply
                    // without privacySetting turns privacy off. Text other than true or false
                    // throws, which skips every later assignment.
                    InstallerConstants.UserProxy = responseObj.Response.Where(res => res.Key == "UserProxy").Select(res => res.Value).FirstOrDefault();
                    InstallerConstants.PrivacySettings = Convert.ToBoolean(responseObj.Response.Where(res => res.Key == "privacySetting").Select(res => res.Value).FirstOrDefault());
                    CertificateUtility.CanSkipRevocationCheck = Convert.ToBoolean(responseObj.Response.Where(res => res.Key == "CanSkipRevocationCheck").Select(res => res.Value).FirstOrDefault());
                }


                // UserProxy keeps any earlier value when no reply with a Response list was read,
                // so a proxy from a previous call can still be applied here.
                if (!string.IsNullOrEmpty(InstallerConstants.UserProxy))
                {
                    JavaScriptSerializer serializeProxy = new JavaScriptSerializer();
                    Proxy tempProxy = serializeProxy.Deserialize<Proxy>(InstallerConstants.UserProxy);

                    // Copies the deserialized proxy, property by property, into a new instance
                    // that CommunicateWithPreReqInstaller later sends to the prerequisite
                    // installer.
                    InstallerConstants.ManualProxy = new Proxy()
                    {
                        ConnectionType = tempProxy.ConnectionType,
                        ProxyAddress = tempProxy.ProxyAddress,
                        ProxyPort = tempProxy.ProxyPort,
                        ProxyDomain = tempProxy.ProxyDomain,
                        ProxyUserName = tempProxy.ProxyUserName,
                        ProxySecretCode = tempProxy.ProxySecretCode,
                        ModifiedTime = tempProxy.ModifiedTime,
                        ProxyOption = tempProxy.ProxyOption,
                        IsAuthenticationRequired = tempProxy.IsAuthenticationRequired
                    };

                    InstallerConstants.ProxyType = EProxyType.userproxy;
                }


            }
            catch (Exception ex)
            {
                Logger.Error("Some error occured while retrieving Proxy and Privacy settings : " + ex.Message);
            }
        }

        /// <summary>
        /// Set Privacy and RevocationCheck default settings for eSupport flow.
        /// </summary>
        private static void SetDefaultSettings()
        {
            // Commercial projects start with privacy off and every other type with it on;
            // revocation checking is not skipped by default.
            CertificateUtility.CanSkipRevocationCheck = false;
            InstallerConstants.PrivacySettings = InstallerConstants.ProjectTypeVal != EProjectType.Commercial;
        }

        /// <summary>
        /// Check whether DordeTor UI is visible or not deal with namedpipe
        /// </summary>
        public bool CheckIfSAUIIsVisible()
        {
            // Stays false unless the pipe returns text that parses as a boolean, so the empty
            // reply from a failed pipe call reads as not visible.
            bool result = false;
            try
            {
                string visibility = InvokeNamePipeClient(InstallerConstants.IsDordeTorUiRunning);
                if (!string.IsNullOrEmpty(visibility) && bool.TryParse(visibility, out result))
                {
                    result = Convert.ToBoolean(visibility);
                }

            }
            catch (Exception ex)
            {
                Logger.Error("Error Occured while checking SA UI running or not : " + ex.Message);
            }
            return result;
        }

        public bool CheckFullVersionInstalled()
        {
            return InstallerUtilityExtn.CheckFullVersionInstalled();
        }

        /// <summary>
        /// Generate registry key for eSupportFlow
        /// so that eula will not be displayed to user.
        /// </summary>
        public void GenerateEulaKeyForESupport()
        {
            try
            {
                Logger.Info("Creating registry entry for Eula Key for eSupport Flow");

                RegistryUtility registryUtility = new RegistryUtility();

                // Opens the key writable. If it is missing, it is created and then opened again,
                // because the creating call's return value is not kept.
                RegistryKey subKey = registryUtility.GetBaseRegistryValue().OpenSubKey(InstallerConstants.RegistrySAAKey, true);
                if (subKey == null)
                {
                    registryUtility.GetBaseRegistryValue().CreateSubKey(InstallerConstants.RegistrySAAKey);
                    subKey = registryUtility.GetBaseRegistryValue().OpenSubKey(InstallerConstants.RegistrySAAKey, true);
                }
                subKey.SetValue(InstallerConstants.IsEulaAccepted, InstallerConstants.isEulaAccepted, RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while creating the registry key for IsEulaAccepted " + ex.Message);
            }


        }

        /// <summary>
        /// Reads the named properties of each Win32_ComputerSystem instance from WMI into a
        /// dictionary keyed by property name.
        /// </summary>
        public Dictionary<string, object> GetSystemComponents(IEnumerable<string> keys)
        {
            Dictionary<string, object> tempDict = new Dictionary<string, object>();
            try
            {
                using ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");
                using ManagementObjectCollection collection = searcher.Get();
                if (collection != null && collection.Count > 0)
                {
                    foreach (ManagementObject obj in collection)
                    {
                        foreach (var key in keys)
                        {
                            // Dictionary.Add throws on a repeated key, and an unknown property
                            // name also throws. Duplicate names in keys, a second WMI instance or
                            // an unknown name therefore end in the catch, which returns only the
                            // pairs added so far.
                            tempDict.Add(key, obj[key]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while fetching SystemComponents: " + ex.Message);
            }

            return tempDict;
        }

        /// <summary>
        /// Check whether the OS is 64 or not.
        /// </summary>
        public bool CheckOSVersion()
        {
            // Returns true only for 64-bit NT-family Windows whose WMI-reported version has major
            // at least 10 and build at least 17763; "10.0.19045" passes and "10.0.17134" does not.
            // Nothing here is caught, so a WMI failure reaches the caller.
            bool result = false;
            OperatingSystem osInfo = Environment.OSVersion;

            Version osVersion = osInfo.Version;

            if (!Environment.Is64BitOperatingSystem)  //Checks if the OS is 64-bit
            {
                Logger.Info("32-bit OS not supported");
                return result;
            }

            if (osInfo.Platform == PlatformID.Win32Windows)
            {
                return result;
            }

            String actualOSVersion = "";
            using ManagementObjectSearcher osVersionCheck = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");

            using ManagementObjectCollection collection = osVersionCheck.Get();
            if (collection.Count > 0)
            {
                // The version checked comes from the first Win32_OperatingSystem instance, not
                // from Environment.OSVersion.
                actualOSVersion = (string)collection?.Cast<ManagementBaseObject>().First()["Version"];
                if (actualOSVersion != null)
                {
                    Version finalOs = new Version(actualOSVersion);

                    if (finalOs.Build >= 17763 && finalOs.Major >= 10)
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        public delegate void OnDownloadProgress(int percentage);

        public delegate void OnDownloadDotNet(bool status);

        /// <summary>
        /// Static, so subscribers are shared by all instances. CommunicateWithPreReqInstaller
        /// raises these events on the thread reading the child's output, and handlers run there.
        /// </summary>
        public static event OnDownloadProgress OnProgress;

        public static event OnDownloadDotNet OnDownload;
        /// <summary>
        /// Invoke process wth filename , arguments and also wait for process exit.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="arguments"></param>
        /// <param name="waitForExit"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public int StartProcess(string fileName, string arguments, bool waitForExit, string runAs = null)
        {
            // Returns the exit code when waitForExit is true and 0 once the process is started
            // without waiting. It returns 6 when Process.Start gives null or any step throws,
            // including a malformed progress line.
            try
            {
                Logger.Info("ProcessName : " + fileName + "  is getting executed");
                ProcessStartInfo processStartInfo = new ProcessStartInfo()
                {
                    FileName = fileName,
                    Arguments = arguments,
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true
                };

                if (!string.IsNullOrEmpty(runAs))
                {
                    processStartInfo.Verb = runAs;
                }

                // Redirecting the prerequisite installer's standard streams requires
                // UseShellExecute false; CommunicateWithPreReqInstaller writes to and reads from
                // these streams.
                if (fileName.ToLowerInvariant().Contains("prereqinstaller"))
                {
                    processStartInfo.UseShellExecute = false;
                    processStartInfo.RedirectStandardInput = true;
                    processStartInfo.RedirectStandardOutput = true;
                }
                using (Process process = Process.Start(processStartInfo))
                {
                    if (process != null)
                    {
                        if (waitForExit)
                        {
                            // Reading the child's output to its end before WaitForExit keeps the
                            // child from blocking on a full output pipe while this thread waits.
                            // The proxy handshake happens only on this waiting path.
                            CommunicateWithPreReqInstaller(process);
                            process.WaitForExit();
                            Logger.Info($"process return Code : {process.ExitCode}");
                            return process.ExitCode;
                        }
                        return 0;
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred while starting the process " + fileName + " : " + ex.Message);
            }
            return 6;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void CommunicateWithPreReqInstaller(Process process)
        {
            // Processes other than the prerequisite installer have no redirected streams, so the
            // method returns before touching them.
            if (!process.StartInfo.FileName.ToLowerInvariant().Contains("prereqinstaller"))
            {
                return;
            }

            bool isDotNetInstalled = false;
            JavaScriptSerializer serializeProxy = new JavaScriptSerializer();
            // Sends exactly one line: the ManualProxy as JSON, encrypted with the key from
            // GetEncryptionKey.
            string manualProxySettings = EncryptionDecryption.EncryptString(serializeProxy.Serialize(InstallerConstants.ManualProxy), Encryptionkey);
            process.StandardInput.WriteLine(manualProxySettings);
            StreamReader reader = process.StandardOutput;
            // Each output line is read as "percent|status". A line whose status is not "completed"
            // raises OnDownload(false) once per run of such lines and then OnProgress with the
            // percent. Any other line, including one without '|', raises OnDownload(true) and
            // resets the flag. For example, "40|downloading", "70|downloading", "100|completed"
            // give OnDownload(false), OnProgress(40), OnProgress(70), OnDownload(true).
            while (!reader.EndOfStream)
            {
                string response = reader.ReadLine();
                var progress = response.Split('|');
                if (progress.Length > 1 && !progress[1].EqualsIgnoreCase("completed"))
                {
                    if (!isDotNetInstalled)
                    {
                        OnDownload?.Invoke(false);
                        isDotNetInstalled = true;
                    }
                    // A non-numeric first field makes Convert.ToInt32 throw; StartProcess catches
                    // the exception and returns 6.
                    OnProgress?.Invoke(Convert.ToInt32(response.Split('|')[0]));
                }
                else
                {
                    OnDownload?.Invoke(true);
                    isDotNetInstalled = false;
                }
            }
        }

        /// <summary>
        /// Get the free space in mb from C drive
        /// </summary>
        public double AvailableFreeSpaceFormatted()
        {
            // Divides the C drive's available bytes by 1024² in double arithmetic, so fractions
            // are kept: 1,572,864 bytes gives 1.5.
            var driveInfo = new DriveInfo("C");
            double freeSpaceInMB = -1;
            if (driveInfo != null)
            {
                var freeSpaceinBytes = driveInfo.AvailableFreeSpace;
                double power = Math.Pow(1024, 2);

                freeSpaceInMB = freeSpaceinBytes / power;

            }
            return freeSpaceInMB;
        }


        /// <summary>
        /// Check the current version project type
        /// </summary>
        public void FindProjectType()
        {
            String projectType = ProjectDetails.FindProjectType();
            // When parsing fails, result holds the enum's zero value and is stored anyway.
            // Enum.TryParse is case-sensitive here and also accepts numeric strings.
            Enum.TryParse(projectType, out EProjectType result);
            InstallerConstants.ProjectTypeVal = result;
        }

        /// <summary>
        /// Compresses the specified folder to zip format.
        /// </summary>
        /// <param name="rootDir"></param>
        public static string CompressFolder(string rootDir)
        {
            // The archive goes beside the folder rather than inside it, so the file scan below
            // does not pick it up.
            string compressedZipDir = rootDir + ".zip";
            // OpenOrCreate reuses an existing archive; parts already in it are skipped below, not
            // overwritten.
            using (Package zipPackage = Package.Open(ExtensionUtility.ToSafeFileName(compressedZipDir), FileMode.OpenOrCreate))
            {
                string[] fileNames = DirectoryUtility.GetFiles(rootDir, "*.*", System.IO.SearchOption.AllDirectories);
                foreach (string file in fileNames)
                {
                    // Spaces become underscores and the root prefix is cut off: with rootDir
                    // "C:\Logs", "C:\Logs\app log.txt" becomes "\app_log.txt". The replacement
                    // keeps the string length, so the cut still lands right after the root.
                    Uri partUri = new Uri(file.Replace(' ', '_').Substring(rootDir.Length), UriKind.Relative);
                    string contentType = GetContentType(file);
                    if (!zipPackage.PartExists(PackUriHelper.CreatePartUri(partUri)))
                    {
                        PackagePart packagePart = zipPackage.CreatePart(PackUriHelper.CreatePartUri(partUri), contentType, CompressionOption.Maximum);
                        Byte[] b = FileUtility.GetByteStream(file);
                        packagePart.GetStream().Write(b, 0, b.Length);
                    }
                }
            }
            return compressedZipDir;
        }

        /// <summary>
        /// Gets the content type.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <exception cref="System.ArgumentNullException">fileName</exception>
        public static string GetContentType(string fileName)
        {
            // The table is rebuilt on every call and keys compare case-sensitively, so
            // "report.pdf" maps to application/pdf while "REPORT.PDF" and "data.json" give an
            // empty string.
            Dictionary<string, string> contentTypes =
            new Dictionary<string, string>();
            contentTypes.Add(".xml", "text/xml");
            contentTypes.Add(".txt", "text/plain");
            contentTypes.Add(".rtf", "application/rtf");
            contentTypes.Add(".gif", "image/gif");
            contentTypes.Add(".jpeg", "image/jpeg");
            contentTypes.Add(".tiff", "image/tiff");
            contentTypes.Add(".pdf", "application/pdf");
            contentTypes.Add(".doc", "text/richtext");
            contentTypes.Add(".docx", "text/richtext");
            contentTypes.Add(".ppt", "text/richtext");
            contentTypes.Add(".xls", "text/richtext");

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            string extension = Path.GetExtension(fileName);
            if (string.IsNullOrEmpty(extension) ||
                !contentTypes.ContainsKey(extension))
            {
                return string.Empty;
            }

            return contentTypes[extension];
        }
        /// <summary>
        /// Appends the value as one JSON line per call, so repeated calls leave one document per
        /// line rather than a single JSON array; any exception returns false.
        /// </summary>
        public bool WriteJsonFileData(string filePath, object data)
        {
            bool stateResult;
            try
            {
                var options = new JsonSerializerOptions
                {
                    Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
                };
                var json = JsonSerializer.Serialize(data, options);
                // A null object serializes to "null", which is not empty, so it is still written.
                if (!string.IsNullOrEmpty(json))
                {
                    if (!File.Exists(filePath))
                    {
                        File.Create(filePath).Close();
                    }
                    using (StreamWriter w = File.AppendText(filePath))
                    {
                        w.WriteLine(json);
                        w.Close();
                        Logger.Debug(string.Format("JSON file created {0}", filePath));
                    }
                    stateResult = true;
                }
                else
                {
                    stateResult = false;
                    Logger.Info("Can't create JSON file for empty data.");
                }

            }
            catch (Exception exception)
            {
                stateResult = false;
                Logger.Error("An exception occured during Write to JSON: " + exception.Message);
            }
            return stateResult;
        }

        /// <summary>
        /// Derives a 32-character key from the service tag by padding the generated value with the
        /// leading characters of A–Z0–9; a 20-character value gets "ABCDEFGHIJKL" appended. An
        /// empty tag or value returns Defaultkey. A value longer than 32 characters makes Substring
        /// throw, which also returns Defaultkey.
        /// </summary>
        private string GetEncryptionKey()
        {
            try
            {
                string serviceTag = ExtensionUtility.GetServiceTag();
                if (string.IsNullOrEmpty(serviceTag))
                {
                    Logger.Error("Service tag is null returning from here");
                    return Defaultkey;
                }
                EncryptionDecryption encryptionDecryption = new EncryptionDecryption();

                string guid = encryptionDecryption.GenerateGuid(serviceTag);

                return string.IsNullOrEmpty(guid) ? Defaultkey : guid + "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".Substring(0, 32 - guid.Length);
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occurred while generating hash tag for ServiceTag " + ex.Message);
                return Defaultkey;
            }
        }
    }
}
