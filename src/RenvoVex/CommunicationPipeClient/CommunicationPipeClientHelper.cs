namespace Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient
{
    using System;
    using System.Reflection;
    using System.Threading;
    using global::Torritix.DordeTor.Client.Logger;
    using Torritix.DordeTor.Client.RenvoVex.Utility;
    using Torritix.DordeTor.Client.PipeCommunication;
    using Torritix.DordeTor.Client.SecurityHelper;

    /// <summary>
    /// The named pipe communication client helper.
    /// </summary>
    public class CommunicationPipeClientHelper : ICommunicationPipeClientHelper
    {
        #region Private Members

        /// <summary>
        /// The logger.
        /// </summary>
        private readonly ILogger Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The failed response.
        /// </summary>
        private const string _FAILDRESPONSE = "ERROR: Response failed";

        /// <summary>
        /// The RenvoVex Utility.
        /// </summary>     
        private readonly ICertificateUtilityExtn certificateUtilityExtn;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationPipeClient"/> class.
        /// </summary>
        public CommunicationPipeClientHelper()
        {
            certificateUtilityExtn = new CertificateUtilityExtn(new CertificateUtility());
        }
        #endregion

        #region "Public Members"

        /// <summary>
        /// Gets the recent response.
        /// </summary>
        /// <value>
        /// The recent response.
        /// </value>
        public string GetRecentResponse { get; private set; } = _FAILDRESPONSE;
        #endregion

        #region Private Properties

        /// <summary>
        /// Gets or sets the pipe client auto reset event.
        /// </summary>
        /// <value>
        /// The pipe client auto reset event.
        /// </value>
        private AutoResetEvent PipeClientAutoResetEvent { get; set; }

        /// <summary>
        /// Gets or sets the pipe client.
        /// </summary>
        /// <value>
        /// The pipe client.
        /// </value>
        public ICommunicationPipeClient PipeClient { get; set; }
        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sends the request.
        /// </summary>
        /// <param name="requestCommand">The request command.</param>
        /// <returns></returns>
        public string SendRequest(string requestCommand)
        {
            try
            {
                Logger.Info("Processing pipe client request started.");

                // Reset before anything else so an unanswered or failed request returns the failed
                // response, not the previous request's reply.
                GetRecentResponse = _FAILDRESPONSE;
                // Connect to the pipe or wait until the pipe is available.
                PipeClient = new CommunicationPipeClient(certificateUtilityExtn, "SACCommunicationPipe");
                PipeClient.OnMessageReceived += OnPipeClientMessageReceived;
                PipeClient.Connect();
                Logger.Info(string.Format("PipeClient connection status: {0}", PipeClient.IsConnected));
                // A failed connect still runs the finally block, so the caller sits through the
                // five-second pause in CloseClientPipe before getting the failed response.
                if (PipeClient == null || !PipeClient.IsConnected)
                {
                    return _FAILDRESPONSE;
                }

                // Created before the send, so a reply that lands before WaitOne leaves the event
                // signalled and the wait returns at once. The wait below lasts at most 90 seconds
                // (1 min 30 s), and whether it timed out is not checked.
                PipeClientAutoResetEvent = new AutoResetEvent(false);
                // Send a request
                PipeClient.SendMessageAsync(requestCommand);

                // Wait / Hold until response
                // This is required because communication pipe is asynchronous.
                // Timeout is set to 1.30 minutes to avoid undesired issues.
                PipeClientAutoResetEvent.WaitOne(new TimeSpan(0, 1, 30));
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while processing pipe client request. Details: " + ex.Message);
            }
            finally
            {
                // Close pipe.
                CloseClientPipe();
                Logger.Info("Processing pipe client request completed.");
            }

            // Holds the reply text, or the failed response after a timeout, failed connect or
            // exception; exceptions never reach the caller.
            return GetRecentResponse;
        }
        /// <summary>
        /// Closes the pipe.
        /// </summary>
        public void ClosePipe()
        {
            CloseClientPipe();
        }
    #endregion

        #region Private members

        /// <summary>
        /// Closes the client pipe.
        /// </summary>
        private void CloseClientPipe()
        {
            try
            {
                //if code is able to Disconnect() - means process netsvc is running.
                //So, dont wait for 5 seconds.
                bool processRunning = PipeClient.IsConnected;
                if (PipeClient != null)
                {
                    PipeClient.OnMessageReceived -= OnPipeClientMessageReceived;
                    PipeClient.Disconnect();
                }

                DisposePipeClientAutoResetEvent();

                // processRunning was read before Disconnect, so the pause depends on whether this
                // request's connection was up. When it was not, the thread sleeps 5 seconds so the
                // pipe is not retried too often.
                if (!processRunning)
                {
                    //wait for 5seconds, to avoid message pipe to get hit too frequently.
                    Thread.Sleep(5000);
                }
            }
            catch (Exception ex)
            {
                // Errors while closing are only logged, so ClosePipe and SendRequest callers never
                // see them.
                Logger.Error("Error occured while closing name pipe client : " + ex.Message);
            }
        }

        /// <summary>
        /// Disposes the name pipe client auto reset event.
        /// </summary>
        private void DisposePipeClientAutoResetEvent()
        {
            if (PipeClientAutoResetEvent != null && !PipeClientAutoResetEvent.SafeWaitHandle.IsInvalid)
            {
                PipeClientAutoResetEvent.Close();
                PipeClientAutoResetEvent.Dispose();
                // Cleared so that a reply arriving after close finds no event and skips Set.
                PipeClientAutoResetEvent = null;
            }
        }

        /// <summary>
        /// Called when [name pipe client message received].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Torritix.DordeTor.Client.PipeCommunication.MessageEventArgs"/> instance containing the event data.</param>
        private void OnPipeClientMessageReceived(object sender, MessageEventArgs e)
        {
            // A null event argument counts as failure. A late reply can still overwrite this
            // value; SendRequest resets it before each send.
            GetRecentResponse = e != null ? e.Message : _FAILDRESPONSE;
            if (PipeClientAutoResetEvent != null && !PipeClientAutoResetEvent.SafeWaitHandle.IsClosed)
            {
                PipeClientAutoResetEvent.Set();
            }
        }
        #endregion
    }
}
