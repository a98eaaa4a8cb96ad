/*
 * Upload flows numbered 0 to 4; AnonymousRegistration is the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ERenewablePeriodFlow
    {
        AnonymousRegistration,
        PeriodicUpload,
        AlertUpload,
        HeartBeatUpload,
        ClickFeedUpload
    }
}
