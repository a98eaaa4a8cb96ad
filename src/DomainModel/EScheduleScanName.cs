/*
 * Schedule scan names; DriversDownloads is 0 and HardwareScan is 2.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EScheduleScanName
    {
        DriversDownloads,
        SystemOptimization,
        HardwareScan
    }
}
