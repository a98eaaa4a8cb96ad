// Stand-in for the vendor's download server, which can't be had here. It serves the files of a
// folder over HTTPS on loopback (404 for what it lacks, byte ranges for resume) and keeps the files
// uploaded to it. The installer accepts only https addresses of its allowed domains, so the server
// is reached as the HTTP proxy that the installer supports: it answers the proxy's CONNECT and then
// speaks TLS with the certificate it was given, whatever host the client asked for.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Torritix.DordeTor.Stubs
{
    public sealed class DownloadServer : IDisposable
    {
        private const int ChunkSize = 16384;

        private readonly TcpListener _listener;
        private readonly string _root;
        private readonly X509Certificate2 _certificate;
        private readonly ConcurrentQueue<string> _requests = new ConcurrentQueue<string>();

        public DownloadServer(string root, X509Certificate2 certificate)
        {
            _root = Path.GetFullPath(root);
            _certificate = certificate;
            Directory.CreateDirectory(UploadFolder);
            _listener = new TcpListener(IPAddress.Loopback, 0);
            _listener.Start();
            Task.Run(AcceptLoop);
        }

        /// <summary>
        /// Address of the server as an HTTP proxy.
        /// </summary>
        public string ProxyAddress => "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port;

        /// <summary>
        /// Folder where uploaded files are kept, under the name of their address's last segment.
        /// </summary>
        public string UploadFolder => Path.Combine(_root, "uploads");

        /// <summary>
        /// Requests served so far: method, path and, for a resumed download, its range.
        /// </summary>
        public IEnumerable<string> Requests => _requests;

        /// <summary>
        /// Pause after each chunk of a file sent, to let a client stop a download midway.
        /// </summary>
        public int ChunkDelayMilliseconds { get; set; }

        public void Dispose()
        {
            _listener.Stop();
        }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }

                _ = Task.Run(() => Handle(client));
            }
        }

        private void Handle(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    string[] request = ReadHead(stream, out Dictionary<string, string> headers);
                    if (request[0] == "CONNECT")
                    {
                        WriteAscii(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
                        var tls = new SslStream(stream);
                        tls.AuthenticateAsServer(_certificate, false, SslProtocols.Tls12, false);
                        stream = tls;
                        request = ReadHead(stream, out headers);
                    }

                    Serve(stream, request[0], request[1], headers);
                    stream.Flush();
                }
                catch (Exception)
                {
                    // The client went away or refused the certificate.
                }
            }
        }

        private void Serve(Stream stream, string method, string target, Dictionary<string, string> headers)
        {
            string path = Uri.UnescapeDataString(target.StartsWith("/") ? target.Split('?')[0] : new Uri(target).AbsolutePath).TrimStart('/');
            string file = Path.GetFullPath(Path.Combine(_root, path));
            headers.TryGetValue("Range", out string range);
            _requests.Enqueue($"{method} /{path}" + (range == null ? string.Empty : " " + range));

            if (!file.StartsWith(_root, StringComparison.Ordinal))
            {
                WriteHead(stream, "403 Forbidden", 0, null);
            }
            else if (method == "POST" || method == "PUT")
            {
                byte[] body = ReadBody(stream, headers);
                File.WriteAllBytes(Path.Combine(UploadFolder, Path.GetFileName(path)), body);
                WriteHead(stream, "200 OK", 0, null);
            }
            else if (method != "GET")
            {
                WriteHead(stream, "405 Method Not Allowed", 0, null);
            }
            else if (!File.Exists(file))
            {
                WriteHead(stream, "404 Not Found", 0, null);
            }
            else
            {
                SendFile(stream, file, range);
            }
        }

        private void SendFile(Stream stream, string file, string range)
        {
            byte[] content = File.ReadAllBytes(file);
            long start = 0;
            if (range != null && range.StartsWith("bytes=") && range.EndsWith("-"))
            {
                start = long.Parse(range.Substring(6, range.Length - 7));
                if (start >= content.Length)
                {
                    WriteHead(stream, "416 Range Not Satisfiable", 0, $"Content-Range: bytes */{content.Length}\r\n");
                    return;
                }

                WriteHead(stream, "206 Partial Content", content.Length - start, $"Content-Range: bytes {start}-{content.Length - 1}/{content.Length}\r\n");
            }
            else
            {
                WriteHead(stream, "200 OK", content.Length, null);
            }

            for (long offset = start; offset < content.Length; offset += ChunkSize)
            {
                stream.Write(content, (int)offset, (int)Math.Min(ChunkSize, content.Length - offset));
                stream.Flush();
                if (ChunkDelayMilliseconds > 0)
                {
                    Thread.Sleep(ChunkDelayMilliseconds);
                }
            }
        }

        private static string[] ReadHead(Stream stream, out Dictionary<string, string> headers)
        {
            headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string[] requestLine = ReadLine(stream).Split(' ');
            string line;
            while ((line = ReadLine(stream)).Length > 0)
            {
                int colon = line.IndexOf(':');
                headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }

            return requestLine;
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int value;
            while ((value = stream.ReadByte()) >= 0 && value != '\n')
            {
                if (value != '\r')
                {
                    line.Append((char)value);
                }
            }

            if (value < 0 && line.Length == 0)
            {
                throw new EndOfStreamException();
            }

            return line.ToString();
        }

        private static byte[] ReadBody(Stream stream, Dictionary<string, string> headers)
        {
            var body = new MemoryStream();
            if (headers.TryGetValue("Content-Length", out string length))
            {
                CopyBytes(stream, body, long.Parse(length));
            }
            else if (headers.TryGetValue("Transfer-Encoding", out string encoding) && encoding.Equals("chunked", StringComparison.OrdinalIgnoreCase))
            {
                long size;
                while ((size = Convert.ToInt64(ReadLine(stream).Split(';')[0], 16)) > 0)
                {
                    CopyBytes(stream, body, size);
                    ReadLine(stream);
                }

                ReadLine(stream);
            }

            return body.ToArray();
        }

        private static void CopyBytes(Stream source, Stream target, long count)
        {
            var buffer = new byte[ChunkSize];
            while (count > 0)
            {
                int read = source.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
                if (read <= 0)
                {
                    throw new EndOfStreamException();
                }

                target.Write(buffer, 0, read);
                count -= read;
            }
        }

        private static void WriteHead(Stream stream, string status, long contentLength, string extraHeaders)
        {
            WriteAscii(stream, $"HTTP/1.1 {status}\r\nContent-Length: {contentLength}\r\n{extraHeaders}Connection: close\r\n\r\n");
        }

        private static void WriteAscii(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }
}
