namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Indicates if the Server Setting value (Refresh Token or Unique ID) has been recevied in HeartBeat response and has been updated
    /// </summary>
    public enum EServerSettingUpdated
    {
        /// <summary>
        /// None is 0 and means no server setting was updated.
        /// </summary>
        None,
        UpdateRegistration,
        RenewRefreshToken
    }
}
