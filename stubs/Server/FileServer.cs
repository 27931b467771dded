/*
 * Stand-in for the company's server: the plain HTTP file service HTTPFileService talks to.
 * GET /<path> answers the file <data>/<path>; POST /FileUpload.aspx?path=<dir> takes the
 * multipart upload WebClient.UploadFile sends and stores it as <data>/<dir>/<its file name>.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace ServerStandIn
{
    public class FileServer
    {
        private readonly Store _store;
        private readonly HttpListener _listener = new HttpListener();

        public FileServer(Store store, int port)
        {
            _store = store;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() => { while (_listener.IsListening) Serve(_listener.GetContext()); }) { IsBackground = true }.Start();
        }

        private void Serve(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                if (context.Request.HttpMethod == "POST" && path.EndsWith("/FileUpload.aspx"))
                {
                    Upload(context.Request, context.Request.QueryString["path"] ?? "");
                }
                else
                {
                    byte[] data = path.EndsWith("/Publish.aspx") ? Publish.Answer(_store, context.Request) : File.ReadAllBytes(_store.FullPath(path));
                    response.ContentLength64 = data.Length;
                    response.OutputStream.Write(data, 0, data.Length);
                    _store.Log("GET " + path);
                }
            }
            catch (Exception ex)
            {
                _store.Log("HTTP error: " + context.Request.Url + " " + ex.Message);
                try
                {
                    response.StatusCode = ex is FileNotFoundException || ex is DirectoryNotFoundException ? 404 : 500;
                }
                catch (InvalidOperationException)
                {
                    // The headers are out: the client left mid-download (a cancelled software update).
                    response.Abort();
                    return;
                }
            }
            response.Close();
        }

        /// <summary>
        /// One file part: its headers end at the first blank line, its bytes at the closing boundary.
        /// </summary>
        private void Upload(HttpListenerRequest request, string dir)
        {
            MemoryStream body = new MemoryStream();
            request.InputStream.CopyTo(body);
            byte[] data = body.ToArray();
            Encoding latin = Encoding.GetEncoding("ISO-8859-1");
            string text = latin.GetString(data);
            string boundary = "--" + request.ContentType.Substring(request.ContentType.IndexOf("boundary=") + 9).Trim('"');
            int headerEnd = text.IndexOf("\r\n\r\n") + 4;
            string headers = text.Substring(0, headerEnd);
            int nameStart = headers.IndexOf("filename=\"") + 10;
            string name = Path.GetFileName(headers.Substring(nameStart, headers.IndexOf('"', nameStart) - nameStart).Replace('\\', '/'));
            int end = text.LastIndexOf("\r\n" + boundary);
            string target = Path.Combine(_store.FullPath(dir), name);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            using (FileStream file = File.Create(target)) file.Write(data, headerEnd, end - headerEnd);
            _store.Log("Upload " + dir + name);
        }
    }
}
