namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    /// <summary>
    /// Where the installer's proxy came from: nowhere, the proxy form, or the agent's settings.
    /// </summary>
    public enum EProxyType
    {
        none,
        manual,
        userproxy
    }
}
