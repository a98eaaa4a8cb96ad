namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Application Launch Context
    /// </summary>
    public enum ELaunchContext
    {
        /// <summary>
        /// The default launch context. serves as a flag.
        /// </summary>
        None,
        /// <summary>
        /// User context.
        /// </summary>
        User,
        /// <summary>
        /// System context (runs as Service)
        /// </summary>
        System
    }
}
