using System;

namespace Torritix.DordeTor.Client.Logger
{
    /// <summary>
    /// Writes the log lines of one class of the program.
    /// </summary>
    public interface ILogger
    {
        void Debug(string message);

        void Info(string message);

        void Error(string message);

        void Error(Exception exception);
    }
}
