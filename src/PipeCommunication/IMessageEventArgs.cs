namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Event argument of an IPC message.
    /// </summary>
    public interface IMessageEventArgs
    {
        /// <summary>
        /// Gets or sets the IPC message.
        /// </summary>
        string Message { get; set; }
    }
}
