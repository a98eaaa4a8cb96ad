/*
 * Declares two members that IInstallerUtility also declares, with identical signatures.
 */
namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    public interface IInstallerUtilityExtn
    {
        bool CheckFullVersionInstalled();

        string InvokeNamePipeClient(string methodName, Arguments args = null);
    }
}
