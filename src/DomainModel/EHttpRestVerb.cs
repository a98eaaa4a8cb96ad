namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Supported Rest Verbs
    /// </summary>
    public enum EHttpRestVerb
    {
        /// <summary>
        /// NONE is 0 and is the default for an unset field, so an uninitialised verb is never GET.
        /// </summary>
        NONE,
        GET,
        POST,
        PUT,
        PATCH,
        DELETE
    }
}
