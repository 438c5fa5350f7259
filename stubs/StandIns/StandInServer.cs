// Stand-in plumbing (not product code): one HttpListener on 127.0.0.1 that serves every
// stand-in. Programs reach it directly (settings that name 127.0.0.1) or as their HTTP proxy
// (system.net/defaultProxy) for the http:// addresses fixed in their code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace StandIns
{
    public class StandInServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<IStandIn> standIns;

        /// <summary>
        /// Creates every stand-in of this assembly over the data folder (each takes its files from there).
        /// </summary>
        public StandInServer(string dataFolder)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            standIns = typeof(StandInServer).Assembly.GetTypes()
                .Where(t => typeof(IStandIn).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface)
                .Select(t => (IStandIn)Activator.CreateInstance(t, this))
                .ToList();
        }

        public string DataFolder { get; private set; }

        public int Port { get; private set; }

        /// <summary>
        /// The address of this server, e.g. http://127.0.0.1:8600/
        /// </summary>
        public string BaseUrl
        {
            get { return string.Format("http://127.0.0.1:{0}/", Port); }
        }

        public void Start(int port)
        {
            Port = port;
            listener.Prefixes.Add(string.Format("http://*:{0}/", port));
            listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "stand-ins" }.Start();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            try
            {
                if (!standIns.Any(s => s.Serve(context)))
                {
                    Reply(context, 404, "text/plain", "no stand-in for " + context.Request.Url);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try { Reply(context, 500, "text/plain", ex.Message); } catch (Exception) { }
            }
        }

        /// <summary>
        /// Writes a whole answer and closes the response.
        /// </summary>
        public static void Reply(HttpListenerContext context, int status, string contentType, string body, Encoding encoding = null)
        {
            Reply(context, status, contentType, (encoding ?? Encoding.UTF8).GetBytes(body ?? string.Empty));
        }

        public static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// Reads the request body as text.
        /// </summary>
        public static string ReadBody(HttpListenerContext context, Encoding encoding = null)
        {
            using (StreamReader reader = new StreamReader(context.Request.InputStream, encoding ?? Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
