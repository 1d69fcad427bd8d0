// Stand-in for the game's image server at /image (the entry point hands it out as ImageServerUrl and
// ImageDownloadUrl): a profile picture is kept in memory by its key.
//   PUT    /image/ProfileImage/{key}?...[&postfix=h]   keeps the picture (answers its download URL)
//   DELETE /image/ProfileImage/{key}?...[&postfix=h]   drops it
//   GET    /image/ProfileImage/{key}                   {"Url": download URL}, or nothing when none is kept
//   GET    /image/{key}.jpg, /image/{key}h.jpg         the picture (the high-quality one falls back to the other)
using System.Collections.Generic;
using System.IO;
using System.Net;

public partial class GameServer
{
    /// <summary>The pictures kept, by key and postfix ("42", "42h").</summary>
    public readonly Dictionary<string, byte[]> Images = new Dictionary<string, byte[]>();

    void ServeImage(HttpListenerContext ctx, string path)
    {
        string root = "http://127.0.0.1:" + HttpPort + "/image/";
        string name = path.Substring("/image/".Length);
        string method = ctx.Request.HttpMethod;
        byte[] image;
        if (name.StartsWith("ProfileImage/"))
        {
            string key = name.Substring("ProfileImage/".Length) + (ctx.Request.QueryString["postfix"] ?? "");
            if (method == "PUT" || method == "POST")
            {
                var body = new MemoryStream();
                ctx.Request.InputStream.CopyTo(body);
                lock (Images)
                    Images[key] = body.ToArray();
            }
            else if (method == "DELETE")
            {
                lock (Images)
                    Images.Remove(key);
                return;
            }
            bool kept;
            lock (Images)
                kept = Images.ContainsKey(key);
            Reply(ctx, System.Text.Encoding.UTF8.GetBytes(kept ? "{\"Url\":\"" + root + key + ".jpg\"}" : ""), "application/json");
            return;
        }
        if (name.EndsWith(".jpg"))
            name = name.Substring(0, name.Length - 4);
        lock (Images)
            if (!Images.TryGetValue(name, out image) && name.EndsWith("h"))
                Images.TryGetValue(name.Substring(0, name.Length - 1), out image);
        if (image == null)
            ctx.Response.StatusCode = 404;
        else
            Reply(ctx, image, "image/jpeg");
    }
}
