/*
 * Stand-in for the publishing service the share forms hand an uploaded presentation to (SlideShare,
 * which can't be reached here). GET /Publish.aspx?path=<server path of an uploaded file>&title=..
 * answers, as the shared link, the address where this file service serves that file.
 */
using System.IO;
using System.Net;
using System.Text;

namespace ServerStandIn
{
    public static class Publish
    {
        public static byte[] Answer(Store store, HttpListenerRequest request)
        {
            string path = request.QueryString["path"] ?? "";
            if (!File.Exists(store.FullPath(path)))
                throw new FileNotFoundException(path);
            store.Log("Publish " + path + " \"" + request.QueryString["title"] + "\"");
            return Encoding.UTF8.GetBytes(request.Url.GetLeftPart(System.UriPartial.Authority) + "/" + path.TrimStart('/'));
        }
    }
}
