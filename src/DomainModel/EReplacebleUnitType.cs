namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Defines the type of a replaceable unit.
    /// </summary>
    public enum EReplacebleUnitType
    {
        /// <summary>
        /// Defines that the unit type is not specified.
        /// </summary>
        None,
        /// <summary>
        /// Customer Replaceble Unit.
        /// </summary>
        CRU,
        /// <summary>
        /// Field Replaceable Unit.
        /// </summary>
        FRU
    }
}
