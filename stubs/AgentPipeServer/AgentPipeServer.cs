// Stand-in for the installed DordeTor agent's side of the named pipe; the agent can't be had here.
// It serves the pipe with the installer's framing (each message is its UTF-8 length as 4 bytes,
// little-endian, then the bytes) and answers the installer's requests from the state it holds:
// GetInstallerInitialSettings from its settings, IsUIRunningAutoupdateCheck from its UI flag;
// SaveProxy keeps the proxy (or notes LaunchUI) and SendProgress records the progress report.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace Torritix.DordeTor.Stubs
{
    public sealed class AgentPipeServer : IDisposable
    {
        private readonly string _pipeName;
        private readonly JavaScriptSerializer _serializer = new JavaScriptSerializer();
        private readonly ConcurrentQueue<string> _progressReports = new ConcurrentQueue<string>();
        private volatile bool _stopped;
        private readonly Task _serving;

        public AgentPipeServer(string pipeName)
        {
            _pipeName = pipeName;
            _serving = Task.Run(Serve);
        }

        /// <summary>
        /// The user's proxy as the agent keeps it (JSON), sent as UserProxy and replaced by SaveProxy.
        /// </summary>
        public string UserProxy { get; set; }

        public bool PrivacySetting { get; set; } = true;

        public bool CanSkipRevocationCheck { get; set; }

        /// <summary>
        /// Whether the agent's own window is up.
        /// </summary>
        public bool IsUIRunning { get; set; }

        /// <summary>
        /// Set when the installer asks the agent to open its window.
        /// </summary>
        public bool LaunchUIRequested { get; private set; }

        /// <summary>
        /// The progress reports received, as sent.
        /// </summary>
        public IEnumerable<string> ProgressReports => _progressReports;

        public void Dispose()
        {
            _stopped = true;
            try
            {
                // A connection of its own releases the wait for a client.
                using (var client = new NamedPipeClientStream(".", _pipeName, PipeDirection.InOut))
                {
                    client.Connect(1000);
                }
            }
            catch (Exception)
            {
                // The server was not waiting.
            }

            _serving.Wait(TimeSpan.FromSeconds(5));
        }

        private void Serve()
        {
            while (!_stopped)
            {
                using (var pipe = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
                {
                    pipe.WaitForConnection();
                    try
                    {
                        string message;
                        while (!_stopped && (message = ReadMessage(pipe)) != null)
                        {
                            WriteMessage(pipe, Answer(message));
                        }
                    }
                    catch (IOException)
                    {
                        // The client went away.
                    }
                }
            }
        }

        private string Answer(string message)
        {
            var request = _serializer.Deserialize<Request>(message);
            string Argument(string key) => request.RequestArguments?.FirstOrDefault(argument => argument.Key == key)?.Value;
            switch (request.RequestType)
            {
                case "GetInstallerInitialSettings":
                    request.Response = new List<Argument>
                    {
                        new Argument { Key = "UserProxy", Value = UserProxy },
                        new Argument { Key = "privacySetting", Value = PrivacySetting.ToString() },
                        new Argument { Key = "CanSkipRevocationCheck", Value = CanSkipRevocationCheck.ToString() }
                    };
                    return _serializer.Serialize(request);
                case "IsUIRunningAutoupdateCheck":
                    return IsUIRunning.ToString().ToLowerInvariant();
                case "SaveProxy":
                    UserProxy = Argument("proxy") ?? UserProxy;
                    LaunchUIRequested |= string.Equals(Argument("LaunchUI"), "true", StringComparison.OrdinalIgnoreCase);
                    return "true";
                case "SendProgress":
                    _progressReports.Enqueue(Argument("Progress"));
                    return "true";
                default:
                    return "error: unknown request " + request.RequestType;
            }
        }

        private static string ReadMessage(Stream pipe)
        {
            byte[] length = ReadExactly(pipe, 4);
            byte[] body = length == null ? null : ReadExactly(pipe, BitConverter.ToInt32(length, 0));
            return body == null ? null : Encoding.UTF8.GetString(body);
        }

        private static void WriteMessage(Stream pipe, string message)
        {
            byte[] body = Encoding.UTF8.GetBytes(message);
            pipe.Write(BitConverter.GetBytes(body.Length), 0, 4);
            pipe.Write(body, 0, body.Length);
            pipe.Flush();
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int total = 0, read; total < count; total += read)
            {
                if ((read = stream.Read(buffer, total, count - total)) == 0)
                {
                    return null;
                }
            }

            return buffer;
        }

        public sealed class Request
        {
            public string RequestType { get; set; }

            public List<Argument> RequestArguments { get; set; }

            public List<Argument> Response { get; set; }
        }

        public sealed class Argument
        {
            public string Key { get; set; }

            public string Value { get; set; }
        }
    }
}
