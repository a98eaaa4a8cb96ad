namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// Version tag written as the first byte of every ciphertext and checked on decryption.
    /// </summary>
    public enum EncryptionType : byte
    {
        Rijndael256 = 1
    }
}
