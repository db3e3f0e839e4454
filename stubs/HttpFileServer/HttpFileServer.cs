// Server stand-in: the remote file server the data logger's HTTP client talks to, on 127.0.0.1.
// It serves one root folder: GET of a folder answers 200 with its entry names (how the client
// logs in and checks a folder), GET of a file answers its bytes, PUT stores the body (chunked or
// not) into an existing folder (409 when the folder is missing); anything else is 404 or 405.
// Each request is kept as "METHOD /path" in Requests.
// Run: mono HttpFileServer.exe <port> <root folder>
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs
{
    /// <summary>
    /// Start creates the root folder, starts the listener and runs Serve on a background thread,
    /// which takes one request at a time, hands it to Answer and then closes the response. An
    /// IOException or HttpListenerException while answering turns the status into 500. Dispose
    /// closes the listener, so the pending GetContext throws and the loop returns. Answer maps the
    /// unescaped URL path onto Root, and Write sets 200 and the content length before sending a
    /// body.
    /// </summary>
    public class HttpFileServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public HttpFileServer(int port, string root)
        {
            Port = port;
            Root = Path.GetFullPath(root);
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public int Port { get; }
        public string Root { get; }
        public BlockingCollection<string> Requests { get; } = new BlockingCollection<string>();

        public HttpFileServer Start()
        {
            Directory.CreateDirectory(Root);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            return this;
        }

        public void Dispose() => _listener.Close();

        public static void Main(string[] args)
        {
            using (var server = new HttpFileServer(int.Parse(args[0]), args[1]).Start())
            {
                Console.WriteLine($"HTTP file server on http://127.0.0.1:{server.Port}/ serving {server.Root}, press Ctrl+C to stop.");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e) when (e is IOException || e is HttpListenerException)
                {
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim('/');
            string path = Path.Combine(Root, relative.Replace('/', Path.DirectorySeparatorChar));
            var response = context.Response;
            Requests.Add(context.Request.HttpMethod + " /" + relative);
            switch (context.Request.HttpMethod)
            {
                case "GET":
                    if (Directory.Exists(path))
                    {
                        Write(response, Encoding.UTF8.GetBytes(string.Join("\n", Directory.GetFileSystemEntries(path).Select(Path.GetFileName))));
                    }
                    else if (File.Exists(path))
                    {
                        Write(response, File.ReadAllBytes(path));
                    }
                    else
                    {
                        response.StatusCode = 404;
                    }
                    break;
                case "PUT":
                    if (!Directory.Exists(Path.GetDirectoryName(path)))
                    {
                        response.StatusCode = 409;
                        break;
                    }
                    using (var file = File.Create(path))
                    {
                        context.Request.InputStream.CopyTo(file);
                    }
                    response.StatusCode = 201;
                    break;
                default:
                    response.StatusCode = 405;
                    break;
            }
        }

        private static void Write(HttpListenerResponse response, byte[] body)
        {
            response.StatusCode = 200;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
