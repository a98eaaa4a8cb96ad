namespace Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient
{
    using System;
    using Torritix.DordeTor.Client.PipeCommunication;

    public interface ICommunicationPipeClient
    {
        /// <summary>
        /// Raised for each message that the server sends.
        /// </summary>
        event EventHandler<MessageEventArgs> OnMessageReceived;

        bool IsConnected { get; }

        /// <summary>
        /// Connects to the local pipe and drops a server that is not signed by Torritix.
        /// </summary>
        void Connect();

        /// <summary>
        /// Sends one message; the reply comes through OnMessageReceived.
        /// </summary>
        void SendMessageAsync(string message);

        void Disconnect();
    }
}
