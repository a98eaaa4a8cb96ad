using System;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Event argument containing the message.
    /// </summary>
    public class MessageEventArgs : EventArgs, IMessageEventArgs
    {
        /// <summary>
        /// Gets or sets the IPC message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="message">IPC message to be passed.</param>
        public MessageEventArgs(string message)
        {
            // Stored as given; null is not rejected.
            Message = message;
        }

    }
}
