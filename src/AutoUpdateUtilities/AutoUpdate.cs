/*
 * Decides whether a newer agent build is published and fetches the cab files the agent needs. Each
 * transfer and extraction is handed to AutoUpdateWrapper together with the injected certificate
 * utility. CheckForAutoUpdate drives the main path: it prepares the temporary folder, downloads
 * and extracts the catalog cab, then CheckAndGetAvailableProduct walks the catalog products,
 * comparing versions and testing dependency categories through WMI queries and regular
 * expressions. Results are written to static fields of AutoUpdateConstants rather than returned.
 * The parsed product list is cached in AutoUpdateConstants.productArray, so the catalog is read
 * only while that field is null.
 */
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.DownloadManager;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.Contracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    /// <summary>
    /// Handles downloads through an optional proxy, extracts the cab files, and checks for
    /// upgrades. Results are passed back in shared static fields of AutoUpdateConstants:
    /// ProductToBeInstalled, ExitCodeReturned and DordeTorVersion.
    /// </summary>
    public class AutoUpdate : IAutoUpdate
    {
        /// <summary>
        /// Logger
        /// </summary>
        private readonly static ILogger Logger = LogManager.GetLogger(typeof(AutoUpdate));

        /// <summary>
        /// Passed to every AutoUpdateWrapper.DownLoad call in this class and not used anywhere else
        /// here.
        /// </summary>
        private readonly ICertificateUtility _certificateUtility;

        /// <summary>
        /// Used only by CompareVersionsAndCheckIfUpgradeIsRequired, to read the
        /// FullPackageInstalled flag that decides whether a higher revision alone counts as an
        /// upgrade.
        /// </summary>
        private readonly IRegistryUtility _registryUtility;

        /// <summary>
        /// Every download, directory creation and decompression goes through this wrapper. Because
        /// the property has a setter, the instance can be replaced after construction, for example
        /// with a test double, and the new one applies to all later calls.
        /// </summary>
        public IAutoUpdateWrapper AutoUpdateWrapper { get; set; } = new AutoUpdateWrapper();


        public AutoUpdate(ICertificateUtility certificateUtility, IRegistryUtility registryUtility)
        {
            _certificateUtility = certificateUtility;
            _registryUtility = registryUtility;
        }

        /// <summary>
        /// It decompresses the cab file into the local download folder.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="DecompressFilePath"></param>
        /// <returns></returns>
        public bool DeCompressCabFile(string FilePath, string DecompressFilePath)
        {
            // Returns the wrapper's result unchanged. Callers chain it after a download with &&,
            // so it runs only when the download reported success.
            return AutoUpdateWrapper.Decompress(FilePath, DecompressFilePath);
        }

        /// <summary>
        /// This method is used for downloading agent configurations cab file.
        /// </summary>
        /// <param name="localDownloadLocation"></param>
        /// <param name="proxy"></param>
        public bool DownloadConfigurationFiles(string localDownloadLocation, Proxy proxy, EProjectType projectType)
        {
            bool isDownloaded;
            // The cab lands under ProgramData\torritix\DordeTor\localDownloadLocation. The remote
            // file name is the last segment of that same relative path.
            string cabFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"torritix\DordeTor", localDownloadLocation);
            Logger.Info("Cab File path is:" + cabFilePath);

            // Only the file name goes into the URL. For example, with localDownloadLocation
            // Downloads\Config\Policy.cab the URL is FtpServerCatalogPath combined with
            // Policy.cab.
            string downloadUrl = Path.Combine(AutoUpdateConstants.FtpServerCatalogPath, Path.GetFileName(localDownloadLocation));
            Logger.Info("Download url is:" + downloadUrl);

            try
            {
                WebProxy webProxy = ProxyUtility.ConvertProxyToWebProxy(proxy);
                Logger.Info("Downloading configuration files");
                // && short-circuits, so extraction into the cab's own folder is tried only after a
                // successful download, and the result is true only when both succeed.
                isDownloaded = (AutoUpdateWrapper.DownLoad(downloadUrl, EBaseLocation.ProgramData, localDownloadLocation, webProxy, _certificateUtility) && DeCompressCabFile(cabFilePath, Path.GetDirectoryName(cabFilePath)));

                // The cab is deleted after the attempt whether or not extraction succeeded. Only
                // an exception in the steps above skips this deletion, and the catch then reports
                // false.
                FileUtility.DeleteFile(cabFilePath);
            }
            catch (Exception ex)
            {
                Logger.Error("Exception Occured while downloading Policy cab file " + ex.Message);
                isDownloaded = false;
            }
            return isDownloaded;
        }

        /// <summary>
        /// Downloads HashDb cab file.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="proxy"></param>
        /// <returns></returns>
        public bool DownloadHashDb(string url, WebProxy proxy)
        {
            Logger.Info("Downloading Hash DB files.");

            // The path is relative to the ProgramData base, so the file is saved as
            // SRE\HashDB\Index.cab under it.
            string indexFilePath = Path.Combine("SRE", "HashDB", "Index.cab");

            // The SRE\HashDB parent folder is made to exist before the download, so the wrapper
            // has a directory to write Index.cab into.
            AutoUpdateWrapper.CheckandCreateDirectory(Path.GetDirectoryName(Path.Combine(DownloadManagerConstant.DordeTorProgramDataDirectory, indexFilePath)), false);

            return AutoUpdateWrapper.DownLoad(url, EBaseLocation.ProgramData, indexFilePath, proxy, _certificateUtility);
        }

        /// <summary>
        /// Downloads catalog cab.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="proxy"></param>
        /// <returns></returns>
        public bool DownloadCatalogFile(string url, EBaseLocation baseLocation, string OutputFolder, WebProxy proxy)
        {
            // Thin pass-through: the caller picks the base location and the output path relative
            // to it, as CheckForAutoUpdate does with EBaseLocation.Temp.
            return AutoUpdateWrapper.DownLoad(url, baseLocation, OutputFolder, proxy, _certificateUtility);
        }

        /// <summary>
        /// This method is used for check product installed is latest or not.
        /// </summary>
        /// <param name="installedVersion"></param>
        /// <returns></returns>
        public bool CheckAndGetAvailableProduct(string installedVersion, string ProjectType, string PropertyValue)
        {
            Logger.Info("CheckAndGetAvailableProduct | " + ProjectType + " | " + installedVersion + ".");
            IDordeTorAgentCatalogFileReader catalogFileReader = new DordeTorAgentCatalogFileReader();
            try
            {
                // The catalog is parsed once and kept in a static field. Later calls, even with a
                // different ProjectType, reuse the first list until productArray is set back to
                // null.
                if (AutoUpdateConstants.productArray == null)
                {
                    AutoUpdateConstants.productArray = catalogFileReader.GetProductsDetailFromCatalogFile(AutoUpdateConstants.LocalCatlogExtractPath, ProjectType);
                }

                // The installed version needs at least four dot-separated parts, and extra parts
                // are ignored. For example, 10.2.0 gives three parts and returns false without
                // touching ExitCodeReturned, while 10.2.0.5.1 is compared as 10.2.0.5.
                string[] installedVersionArray = installedVersion.Split(new char[] { '.' });

                if (installedVersionArray == null || installedVersionArray.Length < 4)
                {
                    return false;
                }

                return CheckAndGetAvailableProductInternal(installedVersion, PropertyValue, installedVersionArray);
            }
            catch (Exception ex)
            {
                // Any failure, including a version part that Convert.ToInt32 cannot parse during
                // the comparison, is reported as the error exit code and false.
                AutoUpdateConstants.ExitCodeReturned = AutoUpdateConstants.ExitCode.error;
                Logger.Error("Exception occurred while Checking for Higher Version " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Walks the products in catalog order and stops at the first one that is newer than the
        /// installed version and whose dependency categories pass. That product, the success exit
        /// code and its dotted version are then stored in AutoUpdateConstants.
        /// </summary>
        private bool CheckAndGetAvailableProductInternal(string installedVersion, string PropertyValue, string[] installedVersionArray)
        {
            bool canInstall = false;

            List<SoftwareBundleProduct> softwareBundleProducts = AutoUpdateConstants.productArray.ToList<SoftwareBundleProduct>();

            TorritixSoftwareBundleProductVersion installedVersionInformation = new TorritixSoftwareBundleProductVersion() { MajorVersion = installedVersionArray[0], MinorVersion = installedVersionArray[1], BuildNumber = installedVersionArray[2], Revision = installedVersionArray[3] };

            foreach (SoftwareBundleProduct softwareProduct in softwareBundleProducts)
            {
                SoftwareBundleProductVersion softwareVersion = softwareProduct.Version;

                TorritixSoftwareBundleProductVersion catalogVersionInformation = new TorritixSoftwareBundleProductVersion() { MajorVersion = softwareVersion.MajorVersion, MinorVersion = softwareVersion.MinorVersion, BuildNumber = softwareVersion.BuildNumber, Revision = softwareVersion.Revision };

                if (CompareVersionsAndCheckIfUpgradeIsRequired(installedVersionInformation, catalogVersionInformation))
                {
                    // This is set for every newer product examined, so it reflects the last one
                    // checked, which is not always the product finally chosen.
                    AutoUpdateConstants.IsMspBeingDownloaded = softwareProduct.DownloadPathURL.Contains(".msp");

                    // A product with no DependsOn list is installable as soon as it is newer.
                    canInstall = softwareProduct.DependsOn is null || CheckCanProductBeInstalled(softwareProduct.DependsOn.ToList(), PropertyValue);
                }
                else
                {
                    // When the loop ends without a match, ExitCodeReturned holds what the last
                    // non-newer product set. A newer product that fails its dependencies leaves
                    // the code as it was.
                    canInstall = false;

                    if (installedVersion == "0.0.0.0")
                        AutoUpdateConstants.ExitCodeReturned = AutoUpdateConstants.ExitCode.platform;
                    else
                        AutoUpdateConstants.ExitCodeReturned = AutoUpdateConstants.ExitCode.DordeTorAgentHigherVersionNotAvailable;

                    AutoUpdateConstants.ProductToBeInstalled = null;
                }

                if (canInstall)
                {
                    Logger.Info("Product that will be installed is " + softwareProduct.DownloadPathURL);

                    AutoUpdateConstants.ExitCodeReturned = AutoUpdateConstants.ExitCode.success;
                    AutoUpdateConstants.ProductToBeInstalled = softwareProduct;
                    // Rebuilt from the four catalog parts, for example 10.3.0.1.
                    AutoUpdateConstants.DordeTorVersion =
                        string.Join(".", new string[] { softwareProduct.Version.MajorVersion, softwareProduct.Version.MinorVersion, softwareProduct.Version.BuildNumber, softwareProduct.Version.Revision });
                    // The break keeps canInstall true. Without it, a later product that is not
                    // newer would reset the result to false.
                    break;
                }
            }

            Logger.Info(string.Format("Product Installation/Upgrade Available : {0}", canInstall));
            return canInstall;
        }

        /// <summary>
        /// Determines whether a product can be installed or not.
        /// </summary>
        /// <param name="categoriesList"></param>
        /// <returns></returns>
        private static bool CheckCanProductBeInstalled(List<SoftwareBundleProductCategoriesCategory[]> categoriesList, string PropertyValue)
        {
            bool isExclusionCategoriesSatisfied = false;
            bool isInclusionCategoriesSatisfied = true;
            foreach (var category in categoriesList)
            {
                FindCategoryList(category.ToList(), out isExclusionCategoriesSatisfied, out isInclusionCategoriesSatisfied, PropertyValue);
                // Stops at the first passing group. Otherwise the flags left by the last group
                // decide the result.
                if (!isExclusionCategoriesSatisfied && isInclusionCategoriesSatisfied)
                {
                    Logger.Info("Inclusion and Exclusion conditions satisfied");
                    break;
                }
            }

            Logger.Info(string.Format("Inclusion conditions satisfied: {0} and Exclusion conditions satisfied: {1}", isInclusionCategoriesSatisfied, isExclusionCategoriesSatisfied));
            return !isExclusionCategoriesSatisfied && isInclusionCategoriesSatisfied;
        }

        /// <summary>
        /// Find category list.
        /// </summary>
        /// <param name="categoryList"></param>
        /// <param name="isExclusionCategoriesSatisfied"></param>
        /// <param name="isInclusionCategoriesSatisfied"></param>
        private static void FindCategoryList(List<SoftwareBundleProductCategoriesCategory> categoryList, out bool isExclusionCategoriesSatisfied, out bool isInclusionCategoriesSatisfied, string PropertyValue)
        {
            isExclusionCategoriesSatisfied = false;
            isInclusionCategoriesSatisfied = true;

            foreach (var category in categoryList)
            {
                if (isExclusionCategoriesSatisfied || !isInclusionCategoriesSatisfied)
                {
                    AutoUpdateConstants.ProductToBeInstalled = null;
                    return;
                }
                CreateQuery(category, PropertyValue, out isExclusionCategoriesSatisfied, out isInclusionCategoriesSatisfied);
            }
        }

        /// <summary>
        /// Creates query specific to category.
        /// </summary>
        /// <param name="category"></param>
        /// <param name="isExclusionCategoriesSatisfied"></param>
        /// <param name="isInclusionCategoriesSatisfied"></param>
        private static void CreateQuery(SoftwareBundleProductCategoriesCategory category, string PropertyValue, out bool isExclusionCategoriesSatisfied, out bool isInclusionCategoriesSatisfied)
        {
            var categoryProperty = category.Property;
            var categoryClass = category.Class;
            var categoryWhere = category.Where;
            string queriedValue = "";

            StringBuilder categoryQuery = new StringBuilder("Select ");
            categoryQuery.Append(categoryProperty);
            categoryQuery.Append(" from ");
            categoryQuery.Append(categoryClass);
            if (!string.IsNullOrEmpty(categoryWhere))
            {
                categoryQuery.Append(" where ");
                categoryQuery.Append(categoryWhere);
            }

            // For a Win32_Product Version query that names dordetor, the caller's PropertyValue is
            // used instead of running a WMI query.
            if (categoryClass.ToString() == "Win32_Product" && categoryProperty.Equals("Version", StringComparison.OrdinalIgnoreCase) && (!string.IsNullOrEmpty(categoryWhere) && categoryWhere.ToLowerInvariant().Contains("dordetor")))
            {
                queriedValue = PropertyValue;
            }
            else
            {
                using ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(categoryQuery.ToString());
                using ManagementObjectCollection managementObjects = managementObjectSearcher.Get();
                // When the query returns several objects, the value of the last one is kept. When
                // it returns none, queriedValue stays empty.
                foreach (ManagementObject managementObject in managementObjects)
                {
                    queriedValue = Convert.ToString(managementObject[categoryProperty]);
                }
            }

            // Null and whitespace-only results are both treated as empty text, so the patterns are
            // always matched against a non-null string.
            if (string.IsNullOrWhiteSpace(queriedValue))
            {
                queriedValue = "";
            }

            // Exclusion is evaluated first because its result is passed on. A matched exclusion
            // makes the inclusion check report true without testing, and the category then fails
            // on the exclusion alone.
            AreExcludeConditionsSatisfied(category, queriedValue, out isExclusionCategoriesSatisfied);
            AreIncludeConditionsSatisfied(category, queriedValue, out isInclusionCategoriesSatisfied, isExclusionCategoriesSatisfied);
        }

        /// <summary>
        /// A category with no include patterns, or whose exclusion already matched, counts as
        /// included. Otherwise at least one non-empty pattern must match, with pattern and value
        /// both lowercased first. For example, the pattern ^10\. matches the value 10.0.19045.
        /// </summary>
        private static void AreIncludeConditionsSatisfied(SoftwareBundleProductCategoriesCategory category, string value, out bool isInclusionCategoriesSatisfied, bool isExclusionCategoriesSatisfied)
        {
            isInclusionCategoriesSatisfied = true;
            if (isExclusionCategoriesSatisfied == true) { return; }

            if (category.Include == null || category.Include.Length == 0) { return; }
            var includeRegularExpression = category.Include.ToList<string>();

            if (includeRegularExpression == null || includeRegularExpression.Count == 0) { return; }

            isInclusionCategoriesSatisfied = false;

            foreach (var item in includeRegularExpression)
            {
                if (!string.IsNullOrEmpty(item) && new Regex(item.ToLowerInvariant()).IsMatch(value.ToLowerInvariant()))
                {
                    isInclusionCategoriesSatisfied = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Any non-empty exclude pattern that matches the lowercased value marks the category
        /// excluded. No patterns, or no match, leaves it not excluded.
        /// </summary>
        private static void AreExcludeConditionsSatisfied(SoftwareBundleProductCategoriesCategory category, string value, out bool isExclusionCategoriesSatisfied)
        {
            isExclusionCategoriesSatisfied = false;
            if (category.Exclude == null || category.Exclude.Length == 0) { return; }

            var excludeRegularExpression = category.Exclude.ToList<string>();
            if (excludeRegularExpression == null || excludeRegularExpression.Count == 0) { return; }

            foreach (var item in excludeRegularExpression)
            {
                if (!string.IsNullOrEmpty(item) && new Regex(item.ToLowerInvariant()).IsMatch(value.ToLowerInvariant()))
                {
                    isExclusionCategoriesSatisfied = true;
                    return;
                }
            }
        }

        /// <summary>
        /// This method is used to check Auto Update.
        /// </summary>
        /// <param name="installedVersion"></param>
        /// <param name="proxy"></param>
        /// <returns></returns>
        public bool CheckForAutoUpdate(string installedVersion, string ProjectType, string PropertyValue, WebProxy proxy)
        {
            try
            {
                Logger.Info("Checking for any SA upgrade..");

                bool isDirectoryCreated = AutoUpdateWrapper.CheckandCreateDirectory(DownloadManagerConstant.TemporaryDownloadPath, true);

                // A temporary download folder that is a junction is refused and reported with the
                // error exit code, so nothing is downloaded or extracted through it.
                bool isJunctionDirectory = DirectoryUtility.IsJunctionDirectry(DownloadManagerConstant.TemporaryDownloadPath);

                if (isJunctionDirectory)
                {
                    AutoUpdateConstants.ExitCodeReturned = AutoUpdateConstants.ExitCode.error;
                }

                // Each step runs only if the one before it succeeded: the catalog download to the
                // temp location, extraction into TemporaryDownloadPath, then the product check. A
                // false from the directory or download steps leaves ExitCodeReturned unchanged.
                return (!isJunctionDirectory)
                    && isDirectoryCreated
                    && DownloadCatalogFile(AutoUpdateConstants.FtpServerDownloadPath, EBaseLocation.Temp, AutoUpdateConstants.DownloadCatalogPartialPath, proxy)
                    && DeCompressCabFile(AutoUpdateConstants.LocalCatlogDownloadPath, DownloadManagerConstant.TemporaryDownloadPath)
                    && CheckAndGetAvailableProduct(installedVersion, ProjectType, PropertyValue);
            }
            catch (Exception ex)
            {
                // An exception here returns false without setting an exit code.
                // CheckAndGetAvailableProduct catches its own exceptions and sets the code itself.
                Logger.Error("Exception Occured while  Checking for AutoUpdate : " + ex.Message);
                return false;
            }
            finally
            {
                // Runs on every exit, including after an exception, so the extracted catalog files
                // are removed. The parsed products survive only in
                // AutoUpdateConstants.productArray.
                DeleteTempFiles();
            }
        }

        /// <summary>
        /// Compares installed version and new catalog version.
        /// </summary>
        /// <param name="installedVersion"></param>
        /// <param name="catalogVersion"></param>
        /// <returns></returns>
        public bool CompareVersionsAndCheckIfUpgradeIsRequired(TorritixSoftwareBundleProductVersion installedVersion, TorritixSoftwareBundleProductVersion catalogVersion)
        {
            if (!string.Equals(catalogVersion.MajorVersion, installedVersion.MajorVersion))
            {
                return Convert.ToInt32(catalogVersion.MajorVersion) > Convert.ToInt32(installedVersion.MajorVersion);
            }

            if (!string.Equals(catalogVersion.MinorVersion, installedVersion.MinorVersion))
            {
                return Convert.ToInt32(catalogVersion.MinorVersion) > Convert.ToInt32(installedVersion.MinorVersion);
            }

            if (!string.Equals(catalogVersion.BuildNumber, installedVersion.BuildNumber))
            {
                return Convert.ToInt32(catalogVersion.BuildNumber) > Convert.ToInt32(installedVersion.BuildNumber);
            }

            return !_registryUtility.GetPropertyValue(ERegistryKey.FullPackageInstalled.ToString(), null).GetBoolValueFromString(false)
                && Convert.ToInt32(catalogVersion.Revision) > Convert.ToInt32(installedVersion.Revision);
        }

        /// <summary>
        /// Downloads DordeTorCab.cab file.
        /// </summary>
        public bool DownloadAddOnCabFile(Proxy proxy)
        {
            // Always saved as Agent\Downloads\Notification\AddOns\DordeTorAddOn_V4.cab under the
            // ProgramData base, converting the Proxy to a WebProxy on each call.
            return AutoUpdateWrapper.DownLoad(AutoUpdateConstants.FtpServerAddOnCabDownloadPath, EBaseLocation.ProgramData, Path.Combine("Agent", "Downloads", "Notification", "AddOns", "DordeTorAddOn_V4.cab"), ProxyUtility.ConvertProxyToWebProxy(proxy), _certificateUtility);
        }

        /// <summary>
        /// Gets hash of downloaded file.
        /// </summary>
        /// <returns></returns>
        public string GetFileHash()
        {
            // The existence check is only logged. The hash is requested even when the file is
            // absent, so the result then depends on HashUtility.
            Logger.Info(string.Format("Validating File Hash for file : {0} | File Exists : {1}", AutoUpdateConstants.DownloadApplicationPath, System.IO.File.Exists(AutoUpdateConstants.DownloadApplicationPath)));
            return HashUtility.GetHashFromFile(AutoUpdateConstants.DownloadApplicationPath);
        }

        /// <summary>
        /// This method is used for downloading vcpp configurations and driver model cab files.
        /// </summary>
        /// <param name="cabFiles"></param>
        /// <param name="proxy"></param>
        public bool DownloadFeatureElevationCabFiles(List<List<string>> cabFiles, Proxy proxy)
        {
            try
            {
                string url = null;
                bool isDownloaded = false;
                var webProxy = ProxyUtility.ConvertProxyToWebProxy(proxy);

                string localDownloadCabFilePath = Path.Combine(DownloadManagerConstant.DordeTorProgramDataDirectory, @"Downloads", "Config");
                Logger.Info("Local download path for feature elevation : " + localDownloadCabFilePath);

                foreach (var cabFile in cabFiles)
                {
                    // Each known entry is downloaded and extracted in turn. Unknown entries are
                    // skipped, and with no known entry the result is false.
                    if (cabFile[0] == AutoUpdateConstants.DordeTorAgentCatalogFile)
                    {
                        url = AutoUpdateConstants.FtpServerDownloadPath;
                    }
                    else if (cabFile[0] == AutoUpdateConstants.DordeTorDriverModelCatalogFile)
                    {
                        url = AutoUpdateConstants.FtpServerCabDownloadPath;
                    }
                    else
                    {
                        continue;
                    }

                    Logger.Info("Download url for feature elevation : " + url);
                    // The first failed download or extraction ends the loop with false. Otherwise
                    // the result is that of the last recognised entry.
                    isDownloaded = AutoUpdateWrapper.DownLoad(url, EBaseLocation.ProgramData, localDownloadCabFilePath, webProxy, _certificateUtility) &&
                        DeCompressCabFile(localDownloadCabFilePath, Path.GetDirectoryName(localDownloadCabFilePath));
                    if (!isDownloaded)
                    {
                        break;
                    }
                }

                return isDownloaded;
            }
            catch (Exception ex)
            {

                Logger.Error("Exception Occured while downloading cab file for feature elevation : " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Deletes temp files previously downloaded by installer
        /// </summary>
        public static void DeleteTempFiles()
        {
            Logger.Info("Deleting Downloaded files");

            foreach (DirectoryInfo childDirectory in Directory.GetParent(DownloadManagerConstant.TemporaryDownloadPath)?.GetDirectories())
            {
                DirectoryUtility.DeleteDirectory(childDirectory.FullName);
            }
        }

        /// <summary>
        /// Common method to perform file download
        /// </summary>
        /// <param name="url">url from where file needs to be downloaded</param>
        /// <param name="outputFile">downloaded file will be saved in specified location</param>
        /// <param name="proxy">network proxy</param>
        /// <returns></returns>
        public bool DownloadFile(string url, string outputFile, EBaseLocation baseLocation, Proxy proxy)
        {
            // Like DownloadCatalogFile, but takes the domain Proxy and converts it to a WebProxy
            // before calling the wrapper.
            return AutoUpdateWrapper.DownLoad(url, baseLocation, outputFile, ProxyUtility.ConvertProxyToWebProxy(proxy), _certificateUtility);
        }
    }
}
