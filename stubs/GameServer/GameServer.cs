// Stand-in for the game's servers: one program on 127.0.0.1 that serves the entry meta and the entry point over
// HTTP and listens as the dispatch server (DS) and the town server (TS) through the ProudNet stand-in's wire.
// Each player is kept as the protocol's own structs (AvatarBag, TownBag). A request is answered by the handler that
// its group of jobs registers (GameServer.<Group>.cs), else by an XAck of the matching type with a success result.
// The shipped tables and the starting state: GameServer.State.cs; pushes: GameServer.Push.cs; images: GameServer.Image.cs;
// the asset server: GameServer.Assets.cs.
// A test may set the ack that answers the next request of a type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Nettention.Proud;
using QuavaRix;

public partial class GameServer : IDisposable
{
    public class Player
    {
        public long AvatarId;
        public long TownId;
        public string Nickname;
        public QuavaRix.Blueprint.Gender Gender;
        public AvatarOutfit Outfit;
        /// <summary>Past every tutorial (a known player), or new to them (a registered one).</summary>
        public bool TutorialsDone;
        /// <summary>The player's saved state, as the town login hands it out.</summary>
        public AvatarBag Avatar;
        public TownBag Town;
        /// <summary>The chat channel the player's client last logged in with.</summary>
        public short ChatChannel;
        /// <summary>When the player last entered a town (the friend lists show it).</summary>
        public DateTime LoginAt;
    }

    /// <summary>The handlers of the requests, by request type; each gets the sender's player (null before TS auth).</summary>
    readonly Dictionary<Type, Func<Player, ReqBase, AckBase>> handlers = new Dictionary<Type, Func<Player, ReqBase, AckBase>>();
    /// <summary>What each group of jobs gives a new player's avatar and town.</summary>
    readonly List<Action<Player>> startingState = new List<Action<Player>>();
    /// <summary>The host whose request is being answered.</summary>
    HostID current;

    void On<TReq>(Func<Player, TReq, AckBase> handler) where TReq : ReqBase
    {
        handlers[typeof(TReq)] = (player, req) => handler(player, (TReq)req);
    }

    // The groups of jobs, each in its file.
    partial void RegisterTown();
    partial void RegisterPlaces();
    partial void RegisterProduction();
    partial void RegisterFishing();
    partial void RegisterOrders();
    partial void RegisterShops();
    partial void RegisterSocial();
    partial void RegisterBusinesses();
    partial void RegisterAnimals();
    partial void RegisterBoats();
    partial void RegisterQuests();

    readonly HttpListener http = new HttpListener();
    readonly NetServer ds = new NetServer();
    readonly NetServer ts = new NetServer();
    readonly Dictionary<int, Type> requests = new Dictionary<int, Type>();
    readonly Dictionary<Type, Queue<Func<ReqBase, AckBase>>> answers = new Dictionary<Type, Queue<Func<ReqBase, AckBase>>>();
    readonly Dictionary<HostID, long> sessions = new Dictionary<HostID, long>();
    readonly List<ReqBase> received = new List<ReqBase>();
    readonly object sync = new object();
    long nextAvatarId = 1000;

    public readonly Dictionary<long, Player> Players = new Dictionary<long, Player>();
    /// <summary>The stand-in's clock: the machine's time, moved on where a test lets time pass (Advance).</summary>
    public DateTime Now { get { return DateTime.Now + clockOffset; } }
    TimeSpan clockOffset;
    public void Advance(TimeSpan span) { clockOffset += span; }
    public int HttpPort { get; private set; }
    public int DsPort { get { return ds.Port; } }
    public int TsPort { get { return ts.Port; } }
    public string EntryMetaUrl { get { return "http://127.0.0.1:" + HttpPort + "/entrymeta"; } }

    public GameServer()
    {
        foreach (var t in typeof(ReqBase).Assembly.GetExportedTypes())
            if (t.IsClass && !t.IsAbstract && t.IsSubclassOf(typeof(ReqBase)))
                requests[MessageHash.ToId(t)] = t;
        RegisterTown();
        RegisterPlaces();
        RegisterProduction();
        RegisterFishing();
        RegisterOrders();
        RegisterShops();
        RegisterSocial();
        RegisterBusinesses();
        RegisterAnimals();
        RegisterBoats();
        RegisterQuests();
    }

    /// <summary>Serves HTTP on the given port of 127.0.0.1 and the DS and TS on free ports.</summary>
    public void Start(int httpPort)
    {
        HttpPort = httpPort;
        http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
        http.Start();
        new Thread(ServeHttp) { IsBackground = true, Name = "GameServer http" }.Start();
        ds.ReceivedUserMessageHandler = (host, bytes) => OnMessage(ds, host, bytes);
        ts.ReceivedUserMessageHandler = (host, bytes) => OnMessage(ts, host, bytes);
        ts.ClientLeaveHandler = host => { lock (sync) { sessions.Remove(host); townOf.Remove(host); } };
        ds.Start(0);
        ts.Start(0);
    }

    /// <summary>The requests of type TReq received so far, in order.</summary>
    public TReq[] Received<TReq>() where TReq : ReqBase
    {
        lock (sync) return received.OfType<TReq>().ToArray();
    }

    /// <summary>The next request of type TReq is answered by this function instead of the default ack.</summary>
    public void AnswerNext<TReq>(Func<TReq, AckBase> answer) where TReq : ReqBase
    {
        lock (sync)
        {
            Queue<Func<ReqBase, AckBase>> queue;
            if (!answers.TryGetValue(typeof(TReq), out queue))
                answers[typeof(TReq)] = queue = new Queue<Func<ReqBase, AckBase>>();
            queue.Enqueue(req => answer((TReq)req));
        }
    }

    void ServeHttp()
    {
        while (http.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = http.GetContext(); }
            catch (Exception) { return; }
            try { ServeHttp(ctx); }
            catch (Exception e) { System.Console.WriteLine("[GameServer] " + e); ctx.Response.StatusCode = 500; }
            ctx.Response.Close();
        }
    }

    void ServeHttp(HttpListenerContext ctx)
    {
        var path = ctx.Request.Url.AbsolutePath;
        string root = "http://127.0.0.1:" + HttpPort;
        if (path == "/entrymeta")
        {
            var meta = new EntryMeta { EntryUrl = root + "/entry", AssetUrl = root + "/assets/", CylarixHubUrl = root + "/hub", CylarixHubStatUrl = root + "/hubstat", CylarixHubApiDomain = root };
            Reply(ctx, System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(meta, new System.Text.Json.JsonSerializerOptions { IncludeFields = true }), "application/json");
        }
        else if (path == "/entry" && ctx.Request.HttpMethod == "POST")
        {
            var body = new MemoryStream();
            ctx.Request.InputStream.CopyTo(body);
            body.Position = 0;
            var req = ProtocolSerializerFactory.Create().Deserialize<ESEntryPointReq>(body);
            var ack = Answer(req) ?? EntryPoint(req);
            ctx.Response.AddHeader("X-MessageId", MessageHash.ToId(ack.GetType()).ToString());
            var ms = new MemoryStream();
            ProtocolSerializerFactory.Create().Serialize(ms, ack);
            Reply(ctx, ms.ToArray(), "application/x-thrift");
        }
        else if (path.StartsWith("/image/"))
            ServeImage(ctx, path);
        else if (path.StartsWith("/assets/"))
            ServeAsset(ctx, path);
        else
            ctx.Response.StatusCode = 404;
    }

    static void Reply(HttpListenerContext ctx, byte[] body, string type)
    {
        ctx.Response.ContentType = type;
        ctx.Response.ContentLength64 = body.Length;
        ctx.Response.OutputStream.Write(body, 0, body.Length);
    }

    AckBase Answer(ReqBase req)
    {
        lock (sync)
        {
            Queue<Func<ReqBase, AckBase>> queue;
            if (answers.TryGetValue(req.GetType(), out queue) && queue.Count > 0)
                return queue.Dequeue()(req);
        }
        return null;
    }

    void OnMessage(NetServer server, HostID host, byte[] bytes)
    {
        var ms = new MemoryStream(bytes);
        int id = new BinaryReader(ms).ReadInt32();
        Type type;
        if (!requests.TryGetValue(id, out type))
        {
            System.Console.WriteLine("[GameServer] unknown message id " + id);
            return;
        }
        var req = (ReqBase)ProtocolSerializerFactory.Create().Deserialize(type, ms);
        AckBase ack;
        lock (sync)
        {
            current = host;
            received.Add(req);
            ack = Answer(req) ?? Handle(host, req) ?? DefaultAck(req);
        }
        if (ack == null)
            return;
        var output = new MemoryStream();
        new BinaryWriter(output).Write(MessageHash.ToId(ack.GetType()));
        ProtocolSerializerFactory.Create().Serialize(output, ack);
        server.SendUserMessage(host, output.ToArray());
    }

    /// <summary>A copy of a protocol struct, through the wire form.</summary>
    public static T Copy<T>(T value) where T : class
    {
        var ms = new MemoryStream();
        ProtocolSerializerFactory.Create().Serialize(ms, value);
        ms.Position = 0;
        return (T)ProtocolSerializerFactory.Create().Deserialize(typeof(T), ms);
    }

    /// <summary>An XAck for an XReq, its Result set to the value 0, which is success in every result enum.</summary>
    static AckBase DefaultAck(ReqBase req)
    {
        var name = req.GetType().FullName;
        var ackType = name.EndsWith("Req") ? req.GetType().Assembly.GetType(name.Substring(0, name.Length - 3) + "Ack") : null;
        if (ackType == null)
            return null;
        var ack = (AckBase)Activator.CreateInstance(ackType);
        var result = ackType.GetProperty("Result");
        if (result != null && result.CanWrite)
            result.SetValue(ack, Activator.CreateInstance(result.PropertyType));
        return ack;
    }

    public void Dispose()
    {
        http.Close();
        ds.Dispose();
        ts.Dispose();
    }
}
