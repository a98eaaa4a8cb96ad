/*
 * Connects to a local named pipe and drops the connection unless the server process passes the
 * signature check. It then reads length-prefixed UTF-8 frames on a thread-pool task and raises
 * OnMessageReceived for each one. A failed connect or a rejected server leaves the client
 * disconnected, with _pipe null.
 */
namespace Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient
{
    using System;
    using System.IO;
    using System.IO.Pipes;
    using System.Text;
    using System.Threading.Tasks;
    using Torritix.DordeTor.Client.DomainModel;
    using Torritix.DordeTor.Client.Logger;
    using Torritix.DordeTor.Client.PipeCommunication;
    using Torritix.DordeTor.Client.RenvoVex.Utility;

    /// <summary>
    /// Client end of the agent's named pipe. Pipes on Unix have no message mode, so each message
    /// travels as a frame: its length in UTF-8 bytes (4 bytes, little-endian), then the bytes.
    /// </summary>
    public class CommunicationPipeClient : ICommunicationPipeClient
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(CommunicationPipeClient));

        /// <summary>
        /// Connect waits at most this long for a server; the timeout exception is caught and logged
        /// in Connect.
        /// </summary>
        private const int ConnectTimeoutMilliseconds = 3000;

        private readonly string _pipeName;

        private NamedPipeClientStream _pipe;

        public CommunicationPipeClient(ICertificateUtilityExtn certificateUtilityExtn, string pipeName)
        {
            _pipeName = pipeName;
            SignatureVerifier = new CommunicationPipeSignatureVerifier(certificateUtilityExtn);
        }

        public event EventHandler<MessageEventArgs> OnMessageReceived;

        /// <summary>
        /// Checks the signature of the process at the server end.
        /// </summary>
        public ICommunicationPipeSignatureVerifier SignatureVerifier { get; set; }

        public bool IsConnected => _pipe?.IsConnected ?? false;

        public void Connect()
        {
            try
            {
                _pipe = new NamedPipeClientStream(".", _pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
                _pipe.Connect(ConnectTimeoutMilliseconds);
                if (SignatureVerifier.IsNamePipeServerIsSignedByTorritix(_pipe) == EReturnCode.SignFailed)
                {
                    Logger.Error($"The server of pipe {_pipeName} is not signed by Torritix, so it is dropped");
                    Disconnect();
                    return;
                }

                // The reader gets its own reference, so a later Disconnect that nulls the field
                // cannot hand it null; disposing the stream ends its read with either an exception
                // or a 0-byte read.
                NamedPipeClientStream pipe = _pipe;
                Task.Run(() => ReceiveMessages(pipe));
            }
            catch (Exception ex)
            {
                Logger.Error($"Could not connect to pipe {_pipeName}: {ex.Message}");
                Disconnect();
            }
        }

        /// <summary>
        /// Writes synchronously on the calling thread. Any failure, including a call while
        /// disconnected, is logged and not thrown.
        /// </summary>
        public void SendMessageAsync(string message)
        {
            try
            {
                byte[] body = Encoding.UTF8.GetBytes(message);
                // BitConverter uses machine byte order. For example, "hi" is sent as 02 00 00 00
                // followed by 68 69.
                _pipe.Write(BitConverter.GetBytes(body.Length), 0, 4);
                _pipe.Write(body, 0, body.Length);
                _pipe.Flush();
            }
            catch (Exception ex)
            {
                Logger.Error($"Could not send on pipe {_pipeName}: {ex.Message}");
            }
        }

        public void Disconnect()
        {
            _pipe?.Dispose();
            _pipe = null;
        }

        /// <summary>
        /// Loops until a header or body read reaches the end of the stream; a header or body cut
        /// short when the pipe closes ends the loop without raising an event.
        /// </summary>
        private void ReceiveMessages(Stream pipe)
        {
            try
            {
                byte[] length;
                while ((length = ReadExactly(pipe, 4)) != null)
                {
                    // A length of 0 yields an empty array and an empty message.
                    byte[] body = ReadExactly(pipe, BitConverter.ToInt32(length, 0));
                    if (body == null)
                    {
                        return;
                    }

                    OnMessageReceived?.Invoke(this, new MessageEventArgs(Encoding.UTF8.GetString(body)));
                }
            }
            catch (Exception ex)
            {
                // The pipe was closed.
                Logger.Info($"Pipe {_pipeName} closed: {ex.Message}");
            }
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked for, so this keeps reading until count
        /// bytes are in. A return of 0 means the other end closed, and that is reported as null.
        /// </summary>
        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            int total = 0;
            while (total < count)
            {
                int read = stream.Read(buffer, total, count - total);
                if (read == 0)
                {
                    return null;
                }

                total += read;
            }

            return buffer;
        }
    }
}
