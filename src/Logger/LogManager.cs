using System;
using System.IO;

namespace Torritix.DordeTor.Client.Logger
{
    /// <summary>
    /// Gives the logger of a class. All loggers append plain lines (time, level, source, message)
    /// to one log file of the program; a failed write is dropped, so logging never throws.
    /// </summary>
    public static class LogManager
    {
        private static readonly object FileLock = new object();

        /// <summary>
        /// The program's log file.
        /// </summary>
        public static string LogFilePath { get; } = Path.Combine(Path.GetTempPath(), "RenvoVex.log");

        public static ILogger GetLogger(Type type)
        {
            return GetLogger(type, null);
        }

        /// <summary>
        /// A name, when given, stands in the log lines in place of the type's name.
        /// </summary>
        public static ILogger GetLogger(Type type, string name)
        {
            return new FileLogger(name ?? type?.FullName);
        }

        internal static void Write(string level, string source, string message)
        {
            try
            {
                lock (FileLock)
                {
                    File.AppendAllText(LogFilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {source} {message}{Environment.NewLine}");
                }
            }
            catch (Exception)
            {
                // Logging must not break the caller.
            }
        }

        private sealed class FileLogger : ILogger
        {
            private readonly string _source;

            public FileLogger(string source)
            {
                _source = source;
            }

            public void Debug(string message) => Write("DEBUG", _source, message);

            public void Info(string message) => Write("INFO", _source, message);

            public void Error(string message) => Write("ERROR", _source, message);

            public void Error(Exception exception) => Write("ERROR", _source, exception?.ToString());
        }
    }
}
