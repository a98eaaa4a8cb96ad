namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// The different status encountered when performing operations on case.
    /// CA == case created msg
    /// DP == Dispatched
    /// NO == no Case
    /// </summary>
    public enum ERecommendationStatus
    {
        /// <summary>
        /// None is 0 and is the default; NO is a separate value meaning no case.
        /// </summary>
        None,
        NO,
        DP,
        CA
    }
}
