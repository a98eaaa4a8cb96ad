namespace Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient
{
    using System;
    using System.Runtime.InteropServices;
    using System.IO;
    using System.IO.Pipes;
    using Torritix.DordeTor.Client.DomainModel;
    using Torritix.DordeTor.Client.Logger;
    using System.Reflection;
    using Torritix.DordeTor.Client.RenvoVex.Utility;

    /// <summary>
    /// Class used to verify digital signature
    /// </summary>
    public class CommunicationPipeSignatureVerifier : ICommunicationPipeSignatureVerifier
    {
        #region Private Members

        /// <summary>
        /// The logger.
        /// </summary>
        private readonly ILogger Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The RenvoVex Utility.
        /// </summary>     
        private readonly ICertificateUtilityExtn _certificateUtilityExtn;

        /// <summary>
        /// The path where we should find msiexec.exe for 64 bit machine.
        /// </summary>
        private readonly string msiExecLocationFor64Bit = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "syswow64", "msiexec.exe");
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationPipeSignatureVerifier"/> class.
        /// </summary>
        /// <param name="certificateUtilityExtn">The certificate utility extn.</param>
        public CommunicationPipeSignatureVerifier(ICertificateUtilityExtn certificateUtilityExtn)
        {
            // Stored as given; if it is null, each check throws inside its try, logs the error and
            // returns its default.
            _certificateUtilityExtn = certificateUtilityExtn;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Check if pipe server is a trusted application
        /// </summary>
        /// <param name="pipeServer"></param>
        /// <returns>Return EReturnCode</returns>
        public EReturnCode IsNamePipeClientIsSignedByTorritix(NamedPipeServerStream pipeServer)
        {
            // Starts as SignFailed, so a null pipe, a failed process id lookup or an exception all
            // count as not signed.
            EReturnCode returnCode = EReturnCode.SignFailed;
            if (pipeServer == null)
            {
                return returnCode;
            }

            try
            {
                uint clientProcessId = 0;
                // An invalid handle is passed as IntPtr.Zero, for which the lookup fails and the
                // default code stands.
                if (GetNamedPipeClientProcessId(pipeServer.SafePipeHandle.IsInvalid ? IntPtr.Zero : pipeServer.SafePipeHandle.DangerousGetHandle(), out clientProcessId))
                {
                    // The OS returns the process id as uint; it is narrowed to int for the
                    // certificate check.
                    returnCode = _certificateUtilityExtn.IsProcessSignedByTorritix((int)clientProcessId);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occured while verifying namepipe client Certificate : " + ex.Message);
            }

            return returnCode;
        }

        /// <summary>
        /// Check if pipe client is a trusted application
        /// </summary>
        /// <param name="pipeStream"></param>
        /// <returns>Return EReturnCode</returns>
        public EReturnCode IsNamePipeServerIsSignedByTorritix(NamedPipeClientStream pipeStream)
        {
            // Unlike the server-side check, the default here is Unknown, so a null stream or a
            // failed lookup yields Unknown rather than SignFailed.
            EReturnCode returnCode = EReturnCode.Unknown;
            if (pipeStream == null)
            {
                return returnCode;
            }

            try
            {
                uint serverProcessId = 0;
                // Asks the OS for the id of the process at the server end of this client
                // connection.
                if (GetNamedPipeServerProcessId(pipeStream.SafePipeHandle.IsInvalid ? IntPtr.Zero : pipeStream.SafePipeHandle.DangerousGetHandle(), out serverProcessId))
                {
                    returnCode = _certificateUtilityExtn.IsProcessSignedByTorritix((int)serverProcessId);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception while verifying Namepipe client certificate : " + ex.Message);
            }

            return returnCode;
        }

        /// <summary>
        /// Further validation of namepipe client when TORRITIX sign status is false. Considered "artf3568371" fix.
        /// </summary>
        /// <param name="pipeServer"></param>
        /// <returns>bool</returns>
        public bool CanExcludeMsiTorritixSignValidation(NamedPipeServerStream pipeServer)
        {
            // A null pipe throws inside this try, is logged, and gives false.
            try
            {
                uint clientProcessId = 0;
                if (GetNamedPipeClientProcessId(pipeServer.SafePipeHandle.IsInvalid ? IntPtr.Zero : pipeServer.SafePipeHandle.DangerousGetHandle(), out clientProcessId))
                {
                    // True only when the client's executable path equals
                    // Windows\syswow64\msiexec.exe, ignoring case and surrounding whitespace. An
                    // msiexec run from any other folder, or a null path, gives false.
                    return string.Equals(_certificateUtilityExtn.GetNamedPipeClientProcessFullPath((int)clientProcessId)?.ToLowerInvariant()?.Trim(), msiExecLocationFor64Bit, StringComparison.InvariantCultureIgnoreCase);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occured while reading client byte stream:" + ex.Message);
            }
            return false;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// The get named pipe server process id.
        /// </summary>
        /// <param name="Pipe">
        /// The pipe.
        /// </param>
        /// <param name="ServerProcessId">
        /// The server process id.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetNamedPipeServerProcessId(IntPtr Pipe, out uint ServerProcessId);

        /// <summary>
        /// The get named pipe client process id.
        /// </summary>
        /// <param name="Pipe">
        /// The pipe.
        /// </param>
        /// <param name="ClientProcessId">
        /// The client process id.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetNamedPipeClientProcessId(IntPtr Pipe, out uint ClientProcessId);
        #endregion
    }
}
