namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// Symmetric encryption of strings.
    /// </summary>
    public interface IEncryptionDecryption
    {
        string EncryptString(string plainText, string key, string userKey = null);
    }
}
