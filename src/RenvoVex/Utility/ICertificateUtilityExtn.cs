using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    /// <summary>
    /// Signature checks of the processes at the other end of the pipe.
    /// </summary>
    public interface ICertificateUtilityExtn
    {
        EReturnCode IsProcessSignedByTorritix(int processId);

        string GetNamedPipeClientProcessFullPath(int processId);
    }
}
