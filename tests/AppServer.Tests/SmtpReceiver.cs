using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace AppServer.Tests
{
    /// <summary>
    /// A one-message SMTP receiver on 127.0.0.1 (a free port): answers the commands a client sends and hands over the
    /// envelope and the message as received.
    /// </summary>
    public sealed class SmtpReceiver : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        public TaskCompletionSource<string> Received { get; } = new TaskCompletionSource<string>();
        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public SmtpReceiver()
        {
            _listener.Start();
            Task.Run(() =>
            {
                try
                {
                    using (TcpClient client = _listener.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    using (var reader = new StreamReader(stream, Encoding.ASCII))
                    using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                    {
                        var text = new StringBuilder();
                        writer.WriteLine("220 localhost ESMTP");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            text.AppendLine(line);
                            string command = line.ToUpperInvariant();
                            if (command.StartsWith("EHLO")) { writer.WriteLine("250-localhost"); writer.WriteLine("250 8BITMIME"); }
                            else if (command.StartsWith("DATA"))
                            {
                                writer.WriteLine("354 end with .");
                                while ((line = reader.ReadLine()) != null && line != ".") text.AppendLine(line);
                                writer.WriteLine("250 queued");
                            }
                            else if (command.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                            else writer.WriteLine("250 ok");
                        }
                        Received.TrySetResult(text.ToString());
                    }
                }
                catch (Exception e)
                {
                    Received.TrySetException(e);
                }
            });
        }

        /// <summary>The base64 parts of a MIME message, decoded.</summary>
        public static string DecodedAttachments(string message)
        {
            var decoded = new StringBuilder();
            var part = new StringBuilder();
            int state = 0;   // 0 outside, 1 in a base64 part's headers, 2 in its body
            foreach (string line in message.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                if (state == 0 && line.StartsWith("Content-Transfer-Encoding: base64", StringComparison.OrdinalIgnoreCase)) { state = 1; part.Clear(); }
                else if (state == 1 && line.Length == 0) state = 2;
                else if (state == 2 && (line.StartsWith("--") || line.Length == 0))
                {
                    decoded.Append(Encoding.UTF8.GetString(Convert.FromBase64String(part.ToString())));
                    state = 0;
                }
                else if (state == 2) part.Append(line.Trim());
            }
            return decoded.ToString();
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
