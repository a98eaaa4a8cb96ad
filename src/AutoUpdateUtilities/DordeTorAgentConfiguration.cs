namespace Torritix.DordeTor.Client.AutoUpdateUtilities
{
    /// <summary>
    /// Root of the agent configuration file DordeTorAgentConfiguration.xml.
    /// </summary>
    public class DordeTorAgentConfiguration
    {
    }
}
