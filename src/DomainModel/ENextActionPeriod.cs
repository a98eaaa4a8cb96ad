namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Different possible periods in which the next actions are defined
    /// </summary>
    public enum ENextActionPeriod
    {
        /// <summary>
        /// Next action needs to be performed immediately
        /// </summary>
        Immediate,
        /// <summary>
        /// Next action needs to be performed when user initiates an action
        /// </summary>
        UserInput,
        /// <summary>
        /// Next action needs to be performed according to the schedule setting
        /// </summary>
        Scheduled
    }
}
