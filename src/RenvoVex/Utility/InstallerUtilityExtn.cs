/*
 * Decides whether the full package counts as installed and carries named-pipe requests for the
 * installer utilities. CheckFullVersionInstalled treats every non-Consumer project type as
 * installed and otherwise reads a registry flag. InvokeNamePipeClient wraps a method name and an
 * optional argument in a ClientRequest, sends it as JSON through a fresh
 * CommunicationPipeClientHelper, and closes the pipe afterwards. A static lock makes pipe calls
 * from all instances run one at a time, and failures come back as an empty string, not an
 * exception.
 */
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient;
using Torritix.DordeTor.Client.Utilities;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceProcess;
using System.Web.Script.Serialization;

namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    /// <summary>
    /// Provides common utility function for Uninstall, Installer and ReleaseNote Utility.
    /// </summary> 
    public class InstallerUtilityExtn : IInstallerUtilityExtn
    {
        #region Private Variables

        private static readonly ILogger Logger = LogManager.GetLogger(typeof(InstallerUtilityExtn));

        /// <summary>
        /// lock/sync object to make the sync call are thread safe
        /// </summary>
        private static readonly object _pipeSyncObj = new object();

        /// <summary>
        /// Held per instance while the lock guarding it is static; every call replaces it with a
        /// new helper.
        /// </summary>
        CommunicationPipeClientHelper pipeHelper;

        #endregion

        /// <summary>
        /// checks Whether DordeTor is installed or not
        /// </summary>
        public bool CheckFullVersionInstalled()
        {
            // Short-circuits, so the registry is read only for the Consumer type.
            return InstallerConstants.ProjectTypeVal != EProjectType.Consumer || IsFullPackageInstalled();
        }

        /// <summary>
        /// Checks Whether full version is installed or not?
        /// </summary>
        public bool IsFullPackageInstalled()
        {
            bool isInstalled = false;
            // True only when the FullPackageInstalled value exists under RegistrySAAKey and its
            // text parses as true in any case. A missing value, text such as "1" or a failure
            // opening the key all give false, and exceptions are logged.
            string key = "FullPackageInstalled";
            try
            {
                var registryUtility = new RegistryUtility();
                var baseKey = registryUtility.GetBaseRegistryValue();
                if (baseKey != null)
                {
                    using (RegistryKey torritixSAA = baseKey.OpenSubKey(InstallerConstants.RegistrySAAKey,
                        RegistryKeyPermissionCheck.ReadWriteSubTree))
                    {
                        if (torritixSAA != null &&
                             torritixSAA.GetValueNames()
                             .Contains(key))
                        {
                            string val = torritixSAA.GetValue(key).ToString();
                            if (!string.IsNullOrEmpty(val) && Convert.ToBoolean(val.ToLowerInvariant()))
                            {
                                isInstalled = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while reading FullPackageInstalled key :" + ex.Message);
            }
            return isInstalled;
        }

        /// <summary>
        /// Invokes CommunicationPipeClient for SA-SAI Communication
        /// </summary>
        public string InvokeNamePipeClient(string methodName, Arguments args = null)
        {
            string response = string.Empty;
            // Calls from every instance queue on this static lock, so only one request uses the
            // pipe at a time.
            lock (_pipeSyncObj)
            {
                //Disconnecting existing named pipe connection, create new connection for each call
                try
                {
                    Logger.Info("Invoke NamePipe Call Initialized for: " + methodName);
                    List<Arguments> arg = new List<Arguments>();
                    if (args != null)
                    {
                        arg.Add(args);
                    }
                    // A helper still connected from an earlier call is disconnected before it is
                    // replaced, so each request starts on a new connection.
                    if ((pipeHelper != null) && (pipeHelper.PipeClient != null) && pipeHelper.PipeClient.IsConnected)
                    {
                        Logger.Info("re-initializing CommunicationPipeClientHelper");
                        pipeHelper.PipeClient.Disconnect();
                        pipeHelper = new CommunicationPipeClientHelper();
                    }
                    else
                    {
                        pipeHelper = new CommunicationPipeClientHelper();
                    }

                    // Response is left null in the request; the reply uses the same envelope with
                    // its key/value pairs in Response.
                    ClientRequest request = new ClientRequest()
                    {
                        RequestType = methodName,
                        RequestArguments = arg,
                        Response = null
                    };

                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    Logger.Info("Namepipe client request: " + methodName);
                    response = pipeHelper.SendRequest(serializer.Serialize(request));
                    Logger.Info("Request status: " + (string.IsNullOrEmpty(response) ? "empty response" : "response received"));
                }
                catch
                {
                    response = string.Empty;
                }
                finally
                {
                    // The pipe is closed after every call, whether it succeeded or failed.
                    if (pipeHelper != null)
                    {
                        pipeHelper.ClosePipe();
                    }
                }
            }
            return response;
        }
    }

    /// <summary>
    /// One envelope serves both request and reply: RequestType names the call, and Response holds
    /// key/value pairs such as UserProxy.
    /// </summary>
    public sealed class ClientRequest
    {
        public string RequestType { set; get; }

        public List<Arguments> RequestArguments { set; get; }
        public List<Arguments> Response { get; set; }
    }

    /// <summary>
    /// A key/value pair. Keys are not checked for uniqueness, and GetExistingSettingsFromDB uses
    /// the first match.
    /// </summary>
    public sealed class Arguments
    {
        public string Key { set; get; }
        public string Value { get; set; }
    }
}
