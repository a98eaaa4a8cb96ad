namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// The enumeration Of Different Message Type
    /// Acknowledge,Completed,InProgress,New, Terminate,Unknown
    /// </summary>
    public enum EMessageType
    {
        /// <summary>
        /// Acknowledge
        /// </summary>
        Ack=0,
        /// <summary>
        /// Completed
        /// </summary>
        Completed=1,
        /// <summary>
        /// InProgress
        /// </summary>
        InProgress=2,
        /// <summary>
        /// New
        /// </summary>
        New=3,
        /// <summary>
        /// Terminate
        /// </summary>
        Terminate=4,
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown=5
    }
}
