using System;
using System.IO;
using System.Xml.Linq;
using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Project type of this build (Consumer, Commercial or ProManage).
    /// </summary>
    public static class ProjectDetails
    {
        private const string ProjectTypeFileName = "ProjectType.xml";

        /// <summary>
        /// Reads the project type from ProjectType.xml beside the program; Consumer when the file
        /// is missing or empty.
        /// </summary>
        public static string FindProjectType()
        {
            try
            {
                string projectType = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ProjectTypeFileName)).Root?.Value.Trim();
                if (!string.IsNullOrEmpty(projectType))
                {
                    return projectType;
                }
            }
            catch (Exception)
            {
                // No readable file: the default below applies.
            }

            return EProjectType.Consumer.ToString();
        }

        /// <summary>
        /// The installed agent's project type from the registry, else the one of this build.
        /// </summary>
        public static string FetchProjectType()
        {
            string projectType = new RegistryUtility().GetPropertyValue(ERegistryKey.ProjectType.ToString(), null);
            return string.IsNullOrWhiteSpace(projectType) ? FindProjectType() : projectType;
        }
    }
}
