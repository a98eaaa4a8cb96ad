/*
 * Answers string lookups against a key-to-object dictionary given at construction. A missing key,
 * or any exception raised during the lookup, produces an empty string rather than an error.
 */
using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.Utilities
{
    public class JsonResourceManager : IJsonResourceManager
    {
        private readonly IDictionary<string, object> _currentSALanguageData;

        public JsonResourceManager(IDictionary<string, object> currentSALanguageData)
        {
            _currentSALanguageData = currentSALanguageData;
        }

        public string GetLocalValue(string key)
        {
            try
            {
               
                if (!_currentSALanguageData.TryGetValue(key, out var value))
                    return string.Empty;
                // A key stored with a null value throws here, so it also returns empty through the
                // catch.
                return value.ToString();
            }
            catch (Exception)
            {               
                return string.Empty;
            }

        }
    }
}
