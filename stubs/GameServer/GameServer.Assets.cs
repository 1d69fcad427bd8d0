// Stand-in for the game's asset server at /assets (the entry meta hands it out as AssetUrl): the files of
// data/AssetServer, the over-the-air list of a platform's bundles (<platform>/AssetBundleMeta.<n>.json) that a mixed
// build reads for a player above level 5. The bundles it lists are the folders of data/AssetBundles, which the
// engine stand-in opens by name.
using System.IO;
using System.Linq;
using System.Net;

public partial class GameServer
{
    void ServeAsset(HttpListenerContext ctx, string path)
    {
        var parts = path.Substring("/assets/".Length).Split('/').Where(p => p.Length > 0 && p != "..").ToArray();
        var file = Path.Combine(new[] { UnityEngine.Application.gameDataPath, "AssetServer" }.Concat(parts).ToArray());
        if (File.Exists(file))
            Reply(ctx, File.ReadAllBytes(file), "application/json");
        else
            ctx.Response.StatusCode = 404;
    }
}
