/*
 * Declares one check of a named pipe client stream's server, answered as an EReturnCode.
 */
namespace Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient
{
    using System.IO.Pipes;
    using Torritix.DordeTor.Client.DomainModel;

    public interface ICommunicationPipeSignatureVerifier
    {
        EReturnCode IsNamePipeServerIsSignedByTorritix(NamedPipeClientStream pipeStream);
    }
}
