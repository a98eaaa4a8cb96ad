namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    using Torritix.DordeTor.Client.Utilities;

    using System;
    using System.IO;
    using System.Threading;
    using System.Xml.Serialization;

    public class ConfigurationReaderWriter : IConfigurationReaderWriter
    {
        /// <summary>
        /// Used both as the number of attempts and as the seconds per attempt, so the total wait is
        /// up to 3 × 3 = 9 seconds.
        /// </summary>
        private const int MutexWaitTimeSpan = 3;
        /// <summary>
        /// Mutex lock to use when reading from or writing to the configuration file.
        /// </summary>
        private const string Lock = @"Torritix_DordeTorAgent_ConfigurationLock";

        /// <summary>
        /// Reads configuration settings from the config file.
        /// </summary>
        public DordeTorAgentConfiguration Read(string configFilePath)
        {
            // Null or empty input yields null rather than an exception.
            if (string.IsNullOrEmpty(configFilePath))
            {
                return null;
            }

            // Ensures the folder exists; the file check that follows still returns null when no
            // file is present.
            DirectoryUtility.CreateDirectory(configFilePath);

            string configurationFilePath = Path.Combine(configFilePath, AutoUpdateConstants.ConfigurationFileName);
            if (!File.Exists(configurationFilePath) || !configurationFilePath.IsValidFilePath())
            {
                return null;
            }

            // Named mutex, so the lock is shared with other processes that open the same name.
            using (Mutex configMutex = new Mutex(false, Lock))
            {
                for (int i = 0; i < MutexWaitTimeSpan; i++)
                {
                    // Waits for given time to acquire lock, wait timeout 3 seconds.
                    if (!configMutex.WaitOne(TimeSpan.FromSeconds(MutexWaitTimeSpan)))
                        continue;

                    // Deserialization runs while the mutex is held, so a writer cannot change the
                    // file mid-read. The mutex is released even when an exception leaves.
                    try
                    {
                        using (StreamReader reader = new StreamReader(File.OpenRead(configurationFilePath)))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(DordeTorAgentConfiguration));
                            return (DordeTorAgentConfiguration)serializer.Deserialize(reader);
                        }
                    }
                    finally
                    {
                        configMutex.ReleaseMutex();
                    }
                }

                // If the configuration file for some reason is locked, return an empty config.
                return new DordeTorAgentConfiguration();
            }
        }
    }
}
