namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// The incative used for schedule scan.
    /// </summary>
    public enum EScanScheduled
    {
        /// <summary>
        /// None is 0 and is the default; the values do not follow period length, since Monthly is 1
        /// and Weekly is 2.
        /// </summary>
        None,
        Monthly,
        Weekly,
        Quarterly
    }
}
