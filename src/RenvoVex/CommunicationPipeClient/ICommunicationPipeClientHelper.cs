namespace Torritix.DordeTor.Client.RenvoVex.CommunicationPipeClient
{
    public interface ICommunicationPipeClientHelper
    {
        ICommunicationPipeClient PipeClient { get; set; }

        /// <summary>
        /// Sends a request over a new connection and gives the reply, or the failed response.
        /// </summary>
        string SendRequest(string requestCommand);

        void ClosePipe();
    }
}
