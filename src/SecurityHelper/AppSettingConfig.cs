using System;
using System.Linq;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// This class is used to read the app settings from the file
    /// </summary>
    public class AppSettingConfig
    {
        /// <summary>
        /// This property is used to get the build
        /// </summary>
        public string? Build { get; set; }

        /// <summary>
        /// This property is used to get the Project 
        /// </summary>
        public string? Project { get; set; }

        /// <summary>
        /// This property is used to get the Version
        /// </summary>
        public string? Version { get; set; }

        /// <summary>
        /// This property is used to get the scheduler interval in minutes
        /// </summary>
        public int SchedulerIntervalInMinutes { get; set; }

        /// <summary>
        /// This property is used to get the flag to enable web request logging
        /// </summary>
        public string? EnableWebRequestLogging { get; set; }

        /// <summary>
        /// flag to use the security token instead of api key
        /// </summary>
        public string? UseSecurityToken { get; set; }

        /// <summary>
        /// This property is used to get the host name
        /// </summary>
        public string? HostName { get; set; }

        /// <summary>
        /// This property is used to get the port number
        /// </summary>
        public string? Port { get; set; }

        /// <summary>
        /// This property is used to set the timer frequency for which worklfows must be evaluated
        /// </summary>
        public int WorkflowJobFrequency { get; set; }
    }
}
