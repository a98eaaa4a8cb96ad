namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Serivce request types.
    /// </summary>
    public enum EServiceRequestType
    {
        /// <summary>
        /// Case is 0 and is the default.
        /// </summary>
        Case,
        Dispatch
    }
}
