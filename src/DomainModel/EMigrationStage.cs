namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Different stages of Migration
    /// </summary>
    public enum EMigrationStage
    {
        /// <summary>
        /// Values are explicit, so stage order is fixed even if members are reordered.
        /// </summary>
        Init=0,
        Precheck = 1,
        Pairing = 2
    }
}
