/*
 * Upload states; None is 0, the default for unset fields.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EFileUploadStatus
    {
        None,
        InProgress,
        Error,
        Success
    }
}
