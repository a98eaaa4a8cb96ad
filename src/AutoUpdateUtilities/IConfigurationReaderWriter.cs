using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    // Reads the DordeTor Agent configuration based on the provided xml file.
    public interface IConfigurationReaderWriter
    {
        // Reads the configuration setting.
        DordeTorAgentConfiguration Read(string configFilePath);
    }
}
