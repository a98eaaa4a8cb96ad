/*
 * Holds the installer's shared configuration in one static class. Its fixed strings serve as
 * named-pipe request names, registry value names and registry paths. Its mutable static properties
 * are read and overwritten by other installer code as setup runs: GetExistingSettingsFromDB fills
 * UserProxy, ManualProxy, ProxyType and PrivacySettings from a pipe reply, FindProjectType sets
 * ProjectTypeVal, and the registry helpers work under RegistrySAAKey. The properties are static
 * and unlocked, so every caller in the process sees the last value written, and the order of the
 * setup steps decides what later steps read.
 */
using Torritix.DordeTor.Client.DomainModel;
using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    public static class InstallerConstants
    {
        /// <summary>
        /// Sent as the RequestType of a pipe request by CheckIfSAUIIsVisible, which expects reply
        /// text that bool.TryParse accepts.
        /// </summary>
        public const string IsDordeTorUiRunning = "IsUIRunningAutoupdateCheck";
        /// <summary>
        /// Request name sent by GetExistingSettingsFromDB; the reply carries key/value pairs such
        /// as UserProxy, privacySetting and CanSkipRevocationCheck.
        /// </summary>
        public const string GetInstallerInitialSettings = "GetInstallerInitialSettings";
        public const string SaveProxy = "SaveProxy";
        /// <summary>
        /// Registry value name that GenerateEulaKeyForESupport writes under RegistrySAAKey, with
        /// the string data from the constant below.
        /// </summary>
        public const string IsEulaAccepted = "IsEulaAccepted";
        public const string isEulaAccepted = "TRUE";
        public const string DordeTorServiceName = "DordeTorAgent";
        public const string DordeTorlnk = "DordeTor.lnk";
        public const string Version = "Version";
        public const string ProjectType = "Type";
        public const string SendProgress = "SendProgress";
        public const string DotNetCoreVersionValue = "8.0.0";
        public const string VariantKey = "VARIANT=";
        /// <summary>
        /// Registry path, in the 32-bit registry view, under which installed .NET desktop runtime
        /// versions for x64 are listed; the arm64 path below differs only in the architecture
        /// segment.
        /// </summary>
        public const string DotNetDesktopRegistryPath = "SOFTWARE\\WOW6432Node\\dotnet\\Setup\\InstalledVersions\\x64\\sharedfx\\Microsoft.WindowsDesktop.App";
        public const string DotNetDesktopArm64RegistryPath = "SOFTWARE\\WOW6432Node\\dotnet\\Setup\\InstalledVersions\\arm64\\sharedfx\\Microsoft.WindowsDesktop.App";
        /// <summary>
        /// nameof yields the literal "Release", so the value follows the constant's own name if it
        /// is renamed.
        /// </summary>
        public const string Release = nameof(Release);
        /// <summary>
        /// Filled by GetExistingSettingsFromDB from the stored user proxy, then serialized,
        /// encrypted and written to the prerequisite installer's standard input by
        /// CommunicateWithPreReqInstaller; stays null when no proxy is stored.
        /// </summary>
        public static Proxy ManualProxy { get; set; }
        public static EProcessArgument ProcessArgs { get; set; } = EProcessArgument.noargument;
        public static Platform CurrentPlatform { get; set; } = Platform.Torritix;
        public static string FtpServerPath { get; set; } = "https://downloads.vendor.example/serviceability/catalog";
        public static bool IsRestartRequired { get; set; } = false;
        /// <summary>
        /// The twenty language codes on offer, exposed as IEnumerable so callers only enumerate
        /// them; readonly fixes the reference, not the list contents.
        /// </summary>
        public static readonly IEnumerable<string> SupportedLanguages = new List<string>()
        {
            "en",
            "ar",
            "cs",
            "de",
            "da",
            "el",
            "es",
            "fi",
            "fr",
            "he",
            "it",
            "ja",
            "ko",
            "nl",
            "pl",
            "pt",
            "ru",
            "sv",
            "tr",
            "zh"
        };

        /// <summary>
        /// A single entry, so only English is offered in this set.
        /// </summary>
        public static readonly IEnumerable<string> SupportedLanguagesCommercial = new List<string>()
        {
            "en",
        };

        /// <summary>
        /// Maps a language code to a culture code and a display name. "fr" and "zh" each appear
        /// twice with different cultures, so a search by Language alone has more than one match and
        /// list order decides which comes first; "hu" and "nb" are present here but absent from
        /// SupportedLanguages.
        /// </summary>
        public static readonly IList<LanguageDetails> DefaultCultureLookup = new List<LanguageDetails>()
        {
            new LanguageDetails()
            {
                // This first entry, en/US, matches the CurrentLanguage and CurrentCulture defaults
                // further down.
                Language = "en",
                Culture = "US",
                DisplayText = "English",
            },
            new LanguageDetails()
            {
                Language = "ar",
                Culture = "SA",
                DisplayText = "العربية",
            },
            new LanguageDetails()
            {
                Language = "cs",
                Culture = "CZ",
                DisplayText = "Česky",
            },
            new LanguageDetails()
            {
                Language = "de",
                Culture = "DE",
                DisplayText = "Deutsch",
            },
            new LanguageDetails()
            {
                Language = "da",
                Culture = "DK",
                DisplayText = "Dansk",
            },
            new LanguageDetails()
            {
                Language = "el",
                Culture = "GR",
                DisplayText = "Ελληνικά",
            },
            new LanguageDetails()
            {
                Language = "es",
                Culture = "XL",
                DisplayText = "Español",
            },
            new LanguageDetails()
            {
                Language = "fi",
                Culture = "FI",
                DisplayText = "Suomi",
            },
            new LanguageDetails()
            {
                Language = "fr",
                Culture = "FR",
                DisplayText = "Français",
            },
            new LanguageDetails()
            {
                Language = "fr",
                Culture = "CA",
                DisplayText = ""
            },
            new LanguageDetails()
            {
                Language = "he",
                Culture = "IL",
                DisplayText = "עברית",
            },
            new LanguageDetails()
            {
                Language = "hu",
                Culture = "HU",
                DisplayText = "Magyar",
            },
            new LanguageDetails()
            {
                Language = "it",
                Culture = "IT",
                DisplayText = "Italiano",
            },
            new LanguageDetails()
            {
                Language = "ja",
                Culture = "JP",
                DisplayText = "日本語",
            },
            new LanguageDetails()
            {
                Language = "ko",
                Culture = "KR",
                DisplayText = "한국어",
            },
            new LanguageDetails()
            {
                Language = "nb",
                Culture = "NO",
                DisplayText = "Norsk",
            },
            new LanguageDetails()
            {
                Language = "nl",
                Culture = "NL",
                DisplayText = "Nederlands",
            },
            new LanguageDetails()
            {
                Language = "pl",
                Culture = "PL",
                DisplayText = "Polski",
            },
            new LanguageDetails()
            {
                Language = "pt",
                Culture = "BR",
                DisplayText = "Português (Brasil)",
            },
            new LanguageDetails()
            {
                Language = "ru",
                Culture = "RU",
                DisplayText = "Русский",
            },
            new LanguageDetails()
            {
                Language = "sv",
                Culture = "SE",
                DisplayText = "Svenska",
            },
            new LanguageDetails()
            {
                Language = "tr",
                Culture = "TR",
                DisplayText = "Türkçe",
            },
            new LanguageDetails()
            {
                Language = "zh",
                Culture = "CN",
                DisplayText = "简体中文",
            },
            new LanguageDetails()
            {
                Language = "zh",
                Culture = "TW",
                DisplayText = "繁體中文",
            }
        };
        /// <summary>
        /// Path relative to the base key from RegistryUtility. It holds both the EULA value and the
        /// FullPackageInstalled flag that InstallerUtilityExtn reads.
        /// </summary>
        public static string RegistrySAAKey { get; set; } = "SOFTWARE\\Torritix\\DordeTorAgent";
        public static string ESupportArgument { get; set; } = "SOURCE=TorritixSupport";
        /// <summary>
        /// Starts as Consumer until FindProjectType overwrites it; CheckFullVersionInstalled and
        /// SetDefaultSettings branch on it, so it has to be set before they run.
        /// </summary>
        public static EProjectType ProjectTypeVal { get; set; } = EProjectType.Consumer;
        public static string CurrentLanguage { get; set; } = "en";
        public static string CurrentCulture { get; set; } = "US";
        public static bool IsProperPlatform { get; set; } = false;
        public static bool IsFrameWorkInstalled { get; set; } = true;
        public static bool IsUIVisible { get; set; } = true;
        public static System.Net.WebProxy Proxy { get; set; } = null;
        public static bool IsUpgrade { get; set; } = false;
        public static bool IsFinishPage { get; set; } = false;
        /// <summary>
        /// Switched to userproxy by GetExistingSettingsFromDB when a stored proxy is found;
        /// otherwise it keeps none.
        /// </summary>
        public static EProxyType ProxyType { get; set; } = EProxyType.none;
        /// <summary>
        /// Raw JSON text of the stored proxy as received over the pipe; set to null when a reply
        /// has no UserProxy pair.
        /// </summary>
        public static String UserProxy { get; set; } = null;
        /// <summary>
        /// Starts true, then SetDefaultSettings and GetExistingSettingsFromDB overwrite it. The
        /// latter sets false when the reply lacks privacySetting, because Convert.ToBoolean of a
        /// null string returns false.
        /// </summary>
        public static Boolean PrivacySettings { get; set; } = true;
        public static int ApproximateSpaceRequired { get; set; } = 0;

        /// <summary>
        /// Dummy is listed first, so it is the zero value that default(EProxyOption) and an unset
        /// field produce.
        /// </summary>
        public enum EProxyOption
        {
            Dummy,
            Default,
            Manual,
            Direct
        }

        /// <summary>
        /// Marked Serializable so instances can pass through serializers that require the
        /// attribute.
        /// </summary>
        [Serializable]
        public class LanguageDetails
        {
            public string Language { get; set; }
            public string Culture { get; set; }
            public string DisplayText { get; set; }
        }
    }
}
