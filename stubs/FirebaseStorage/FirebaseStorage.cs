// Stand-in for Firebase Storage, which can't be reached here: its download endpoint on loopback.
// FirebaseStorage.exe FOLDER PORT answers GET /v0/b/{bucket}/o/{object}?alt=media with the bytes
// of FOLDER/{object}, the object name URL-decoded (farmworld%2Fversion.txt is farmworld/version.txt).
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace FirebaseStorage
{
    /// <summary>
    /// The query is dropped, so without alt=media this stub still sends the file's bytes, where
    /// Firebase Storage sends the object's JSON metadata; the bucket name is never checked either.
    /// </summary>
    public static class Server
    {
        static void Main(string[] args)
        {
            Start(args[0], int.Parse(args[1]));
            Console.WriteLine($"Serving {args[0]} on http://127.0.0.1:{args[1]}/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string folder, int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (HttpListenerException) { return; }
                    catch (ObjectDisposedException) { return; }
                    try { Answer(folder, context); }
                    catch (IOException) { } // the client went away mid-answer
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Answer(string folder, HttpListenerContext context)
        {
            using (var response = context.Response)
            {
                string path = context.Request.RawUrl.Split('?')[0];
                int objectStart = path.IndexOf("/o/");
                string file = objectStart < 0 || !path.StartsWith("/v0/b/") || context.Request.HttpMethod != "GET" ? null
                    : Path.Combine(folder, Uri.UnescapeDataString(path.Substring(objectStart + 3)));
                if (file == null || !File.Exists(file))
                {
                    response.StatusCode = 404;
                    return;
                }
                byte[] bytes = File.ReadAllBytes(file);
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
