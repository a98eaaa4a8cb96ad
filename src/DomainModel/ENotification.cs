namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Defines the types of information required for a notification to trigger
    /// </summary>
    public enum ENotification
    {
        /// <summary>
        /// Unique Identifier of the queued toast
        /// </summary>
        NotificationQueueId
    }
}
