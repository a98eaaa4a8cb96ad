namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Keys for InitMessage key/value param
    /// </summary>
    public enum EInitMessage
    {
        /// <summary>
        /// The proxy URL
        /// </summary>
        ProxyURL,

        /// <summary>
        /// The proxy port
        /// </summary>
        ProxyPort,

        /// <summary>
        /// The proxy user
        /// </summary>
        ProxyUser,

        /// <summary>
        /// The proxy password
        /// </summary>
        ProxyPassword,

        /// <summary>
        /// The proxy ip
        /// </summary>
        ProxyIP,

        /// <summary>
        /// The upload URL
        /// </summary>
        Upload,

        /// <summary>
        /// The entitlement URL
        /// </summary>
        Entitlement,

        /// <summary>
        /// The platform
        /// </summary>
        Platform,

        /// <summary>
        /// The service tag
        /// </summary>
        ServiceTag,

        /// <summary>
        /// The hash lookup URL
        /// </summary>
        HashLookupURL,

        /// <summary>
        /// The proxy type
        /// </summary>
        ProxyType,

        /// <summary>
        /// The download URL
        /// </summary>
        Download,

        /// <summary>
        /// The context
        /// </summary>
        Context,

        /// <summary>
        /// The notification low
        /// </summary>
        NotificationLow,

        /// <summary>
        /// The notification medium
        /// </summary>
        NotificationMedium,

        /// <summary>
        /// The notification high
        /// </summary>
        NotificationHigh,

        /// <summary>
        /// The service level code
        /// </summary>
        ServiceLevelCode,

        /// <summary>
        /// The begin date
        /// </summary>
        BeginDate,

        /// <summary>
        /// The end date
        /// </summary>
        EndDate,

        /// <summary>
        /// Locale, WarrantyList and SupportLevel have no summary and are keyed like the members
        /// above.
        /// </summary>
        Locale,

        WarrantyList,

        /// <summary>
        /// Last key. Members are implicitly numbered, so new keys go after it.
        /// </summary>
        SupportLevel

    }
}
