// Server stand-in: the SMTP server the data logger mails its reports through, on 127.0.0.1,
// without TLS or authentication. It accepts every sender and recipient and keeps each mail
// (headers and body, as sent) in Mails and as mail-<n>.eml in its folder.
// Run: mono SmtpReceiver.exe <port> <folder>
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
    public class SmtpReceiver : IDisposable
    {
        private readonly TcpListener _listener;
        private int _count;

        public SmtpReceiver(int port, string folder)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            Folder = Path.GetFullPath(folder);
        }

        public string Folder { get; }
        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;
        public BlockingCollection<string> Mails { get; } = new BlockingCollection<string>();

        public SmtpReceiver Start()
        {
            Directory.CreateDirectory(Folder);
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            return this;
        }

        public void Dispose() => _listener.Stop();

        public static void Main(string[] args)
        {
            using (var receiver = new SmtpReceiver(int.Parse(args[0]), args[1]).Start())
            {
                Console.WriteLine($"SMTP receiver on 127.0.0.1:{receiver.Port}, mails kept in {receiver.Folder}, press Ctrl+C to stop.");
                foreach (var mail in receiver.Mails.GetConsumingEnumerable())
                    Console.WriteLine("Mail received: " + mail.Split('\n')[0]);
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                try
                {
                    writer.WriteLine("220 127.0.0.1 SMTP stand-in ready");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string verb = line.Length < 4 ? line.ToUpperInvariant() : line.Substring(0, 4).ToUpperInvariant();
                        switch (verb)
                        {
                            case "EHLO":
                            case "HELO":
                                writer.WriteLine("250 127.0.0.1");
                                break;
                            // DATA is accepted even when no MAIL or RCPT came first. An SMTP
                            // server following the standard refuses that with a 503 bad-sequence
                            // reply.
                            case "DATA":
                                writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                                Keep(ReadData(reader));
                                writer.WriteLine("250 OK queued");
                                break;
                            case "QUIT":
                                writer.WriteLine("221 Bye");
                                return;
                            // Every other command gets 250 here, including MAIL, RCPT, RSET and
                            // ones it does not know. A standard SMTP server answers an
                            // unrecognised command with 500, and it may refuse a sender or
                            // recipient.
                            default:
                                writer.WriteLine("250 OK");
                                break;
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private static string ReadData(StreamReader reader)
        {
            var mail = new StringBuilder();
            string line;
            while ((line = reader.ReadLine()) != null && line != ".")
                mail.Append(line.StartsWith("..") ? line.Substring(1) : line).Append('\n');
            return mail.ToString();
        }

        private void Keep(string mail)
        {
            File.WriteAllText(Path.Combine(Folder, $"mail-{Interlocked.Increment(ref _count)}.eml"), mail);
            Mails.Add(mail);
        }
    }
}
