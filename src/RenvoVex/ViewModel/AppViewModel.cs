using Torritix.DordeTor.Client.AutoUpdateUtilities;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.RenvoVex.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.ServiceProcess;
using System.Windows;

namespace Torritix.DordeTor.Client.RenvoVex.ViewModel
{
    public class AppViewModel : IAppViewModel
    {
        /// <summary>
        /// Sets the Initial Information
        /// </summary>
        /// <param name="args">Startup arguments [showui, noargument, esupport]</param>
        /// <returns>True/False</returns>
        public bool SetInitialInformation(string[] args)
        {
            try
            {
                //Check if product platform is suitable for installation
                string manufacturer = CheckProductPlatform();

                // This must run before SetLanguage, which picks the Commercial or Consumer
                // language list from ProjectTypeVal.
                _installerUtility.FindProjectType();
                // The Alienware platform is chosen only from the returned manufacturer string. A
                // match in the OEMStringArray alone still yields Torritix.
                InstallerConstants.CurrentPlatform = manufacturer.ToLowerInvariant().Contains("alienware") ? Platform.Alienware : Platform.Torritix;

                //Get Process Arguments
                if (args.Length > 0)
                {
                    // If parsing fails, processArg is the enum's default value and is still
                    // stored. The result of TryParse is thrown away on purpose.
                    _ = Enum.TryParse(args?[0].ToLowerInvariant(), out EProcessArgument processArg);
                    InstallerConstants.ProcessArgs = processArg;

                    Logger.Info($"Process Arguments : {processArg}");
                }

                // Any argument other than showui, noargument or esupport leaves early with the UI
                // hidden. In that case the language and the FTP server path are never set.
                if (InstallerConstants.ProcessArgs != EProcessArgument.showui &&
                    InstallerConstants.ProcessArgs != EProcessArgument.noargument &&
                    InstallerConstants.ProcessArgs != EProcessArgument.esupport)
                {
                    //Hide UI while MSI is run from UI
                    InstallerConstants.IsUIVisible = false;
                    return true;
                }

                Logger.Info($"Installer Started with Arguments: {InstallerConstants.ProcessArgs}. UI visible: {InstallerConstants.IsUIVisible}");

                //Set language
                SetLanguage();

                //Read the config data
                InstallerConstants.FtpServerPath = AutoUpdateConstants.FtpServerCatalogPath = _configurationWrapper.GetValue("FTPServer");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("An error encountered while setting Initial Information: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sets the language for the MSI using CurrentCulture
        /// </summary>
        private void SetLanguage()
        {
            // CultureInfo.CurrentCulture.Name is empty for the invariant culture. If no match is
            // found, CurrentLanguage and CurrentCulture keep their earlier values.
            string culture = CultureInfo.CurrentCulture.Name;
            var languagesList = InstallerConstants.SupportedLanguages;

            //Consumer and Commercial UI has different set of languages supported
            if (InstallerConstants.ProjectTypeVal == EProjectType.Commercial)
            {
                languagesList = InstallerConstants.SupportedLanguagesCommercial;
            }

            // Only "language-region" names get through: the language must be in the chosen list
            // and the lookup must pair it with that region. For "fr-CA" it takes "fr" and "CA",
            // and "CA" is upper-cased when stored. A name with no '-' keeps the earlier values.
            if (culture.Contains("-") && languagesList.Any(x => x.Equals(culture.Split('-')[0])) &&
                InstallerConstants.DefaultCultureLookup.Where(x => x.Language.Equals(culture.Split('-')[0]) &&
                x.Culture.Equals(culture.Split('-')[1])).Any())
            {
                InstallerConstants.CurrentLanguage = culture.Split('-')[0];
                InstallerConstants.CurrentCulture = (culture.Split('-')[1]).ToUpperInvariant();
            }
            Logger.Info("Current Culture being Set: " + InstallerConstants.CurrentLanguage + "-" + InstallerConstants.CurrentCulture);
        }

        /// <summary>
        /// Checks the product platform currently running
        /// </summary>
        /// <returns>Device Manufacturer</returns>
        private string CheckProductPlatform()
        {
            // This default is returned when WMI gives back no entries. In that case
            // IsProperPlatform is never set to true here.
            string systemManufacturer = "Torritix Inc.";
            try
            {
                //Get system information from WMI by querying Win32_ComputerSystemProduct, Win32_ComputerSystem
                var systemPropertyNames = new List<string>() { "OEMStringArray", "Manufacturer" };
                var systemInformation = _installerUtility.GetSystemComponents(systemPropertyNames);
                // This check catches an empty result only. A null result makes the comparison
                // false and carries on.
                if (systemInformation?.Count < 1)
                {
                    return systemManufacturer;
                }

                // A null-conditional index does not guard the later ToString call or the cast. A
                // missing or null entry throws here, and the catch below then returns the
                // Manufacturer value as it stands.
                string[] systemOemArrayInfo = (string[])systemInformation?["OEMStringArray"];
                systemManufacturer = systemInformation?["Manufacturer"].ToString();
                if (!string.IsNullOrEmpty(systemManufacturer) &&
                    (systemManufacturer.ToLowerInvariant().Contains("alienware") ||
                    systemManufacturer.ToLowerInvariant().Contains("torritix")))
                {
                    InstallerConstants.IsProperPlatform = true;
                    Logger.Info($"Manufacturer Value : {systemManufacturer}");
                }
                //If manufacturer value is not set correctly in Win32_ComputerSystem, check system manufacturer in OEMStringArray
                else if (systemOemArrayInfo != null && systemOemArrayInfo.Any())
                {
                    if (systemOemArrayInfo.Any(x => x.ToLowerInvariant().Contains("torritix")) ||
                        systemOemArrayInfo.Any(x => x.ToLowerInvariant().Contains("alienware")))
                    {
                        InstallerConstants.IsProperPlatform = true;
                    }
                    Logger.Info($"OEMStringArray Value : {systemOemArrayInfo[0]}");
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception Occured while checking product platform : " + ex.Message);
            }
            return systemManufacturer;
        }

        private readonly IInstallerUtility _installerUtility;
        private readonly IConfigurationWrapper _configurationWrapper;
        public AppViewModel(IInstallerUtility installerUtility, IConfigurationWrapper configurationWrapper)
        {
            _installerUtility = installerUtility;
            _configurationWrapper = configurationWrapper;
        }

        private static readonly ILogger Logger = LogManager.GetLogger(typeof(AppViewModel));
    }

    public class EsupportProgressModel
    {
        /// <summary>
        /// Gets or sets the progress percentage.
        /// </summary>
        public int Progress { get; set; }

        /// <summary>
        /// Gets or sets the exit code.
        /// </summary>
        public string ExitCode { get; set; }
    }
}
