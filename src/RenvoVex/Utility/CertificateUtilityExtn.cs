/*
 * Finds the executable behind a process id and checks its file signature through
 * ICertificateUtility against a fixed list of signer names. Failures of the process lookup or the
 * check are caught and logged, then turned into return codes or null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;

namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    public class CertificateUtilityExtn : ICertificateUtilityExtn
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(CertificateUtilityExtn));

        /// <summary>
        /// Win32 access-denied error code, which the Win32Exception carries when the process can't
        /// be opened.
        /// </summary>
        private const int ErrorAccessDenied = 5;

        /// <summary>
        /// Torritix's signer names; Microsoft's are not among them.
        /// </summary>
        private static readonly List<string> TorritixSubjects = new List<string> { "Torritix Inc.", "Torritix Inc", "Torritix Technologies Inc." };

        private readonly ICertificateUtility _certificateUtility;

        public CertificateUtilityExtn(ICertificateUtility certificateUtility)
        {
            _certificateUtility = certificateUtility;
        }

        /// <summary>
        /// Success when the process's executable has a trusted Torritix signature, SignFailed when
        /// not, AccessDenied when the process can't be opened, Unknown on other errors.
        /// </summary>
        public EReturnCode IsProcessSignedByTorritix(int processId)
        {
            try
            {
                // GetProcessById throws ArgumentException when no process has that id, and
                // MainModule throws Win32Exception when its modules can't be read; the catch
                // blocks below handle both.
                string path = Process.GetProcessById(processId).MainModule.FileName;
                // Passing the signer list means that only a valid signature by one of those names
                // gives Success.
                return _certificateUtility.ValidateFileCertificate(path, TorritixSubjects) ? EReturnCode.Success : EReturnCode.SignFailed;
            }
            catch (Win32Exception ex) when (ex.NativeErrorCode == ErrorAccessDenied)
            {
                Logger.Error($"Access denied to process {processId}: {ex.Message}");
                return EReturnCode.AccessDenied;
            }
            catch (Exception ex)
            {
                Logger.Error($"Signature of process {processId} could not be checked: {ex.Message}");
                return EReturnCode.Unknown;
            }
        }

        public string GetNamedPipeClientProcessFullPath(int processId)
        {
            try
            {
                // Unlike the signature check, every failure here, access denied included, gives
                // null, and ?. also gives null when MainModule is null.
                return Process.GetProcessById(processId).MainModule?.FileName;
            }
            catch (Exception ex)
            {
                Logger.Error($"Path of process {processId} could not be read: {ex.Message}");
                return null;
            }
        }
    }
}
