using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Torritix.DordeTor.Client.Utilities
{
    public static class JsonResourseManagerHelper
    {
        private static string currentSALanguage = "";
        private static string currentFileName = "";
        private static string defaultSALanguage = "en-US";
        private static IDictionary<string, object> currentSALanguageData = new Dictionary<string, object>();

        public static IJsonResourceManager GetJsonResourseManager(string saLanguage, string filename)
        {
            // The cached data is reused only when the language matches ignoring case and is not
            // empty, and the file name is the same.
            if (!string.IsNullOrEmpty(saLanguage) && currentSALanguage.ToLowerInvariant() == saLanguage.ToLowerInvariant() && currentFileName == filename && currentSALanguageData != null && currentSALanguageData.Count > 0)
            {
                return new JsonResourceManager(currentSALanguageData);
            }

            // If the file turns out to be missing, this is overwritten with en-US below. A later
            // request for the same missing language then fails the cache check and probes the disk
            // again.
            currentSALanguage = string.IsNullOrEmpty(saLanguage) ? defaultSALanguage : saLanguage;
            currentFileName = filename;

            string resourceFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", currentSALanguage, filename);

            // Only one fallback is tried, and a missing en-US file makes File.OpenRead throw.
            if (!File.Exists(resourceFilePath))
            {
                currentSALanguage = defaultSALanguage;
                resourceFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", currentSALanguage, filename);
            }

            using (StreamReader fileStream = new StreamReader(File.OpenRead(resourceFilePath)))
            {
                // Deserializing to object yields JsonElement values, and their ToString gives the
                // text that GetLocalValue returns.
                currentSALanguageData = JsonSerializer.Deserialize<IDictionary<string, object>>(fileStream.ReadToEnd());
            }
            
            return new JsonResourceManager(currentSALanguageData);
        }
    }
}
