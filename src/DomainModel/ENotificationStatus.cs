/*
 * Notification states; Valid is 0, so an unset status reads Valid.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ENotificationStatus
    {
        Valid,
        Expired,
        Completed,
        InValid,
        Failed,
        Disabled,
        Success
    }
}
