namespace Torritix.DordeTor.Client.RenvoVex.FileUpload
{
    public interface IBootstrapperFileUpload
    {
        /// <summary>
        /// Sends the log and the details of a failed install to the upload address.
        /// </summary>
        void UploadInstallFailureCollection();
    }
}
