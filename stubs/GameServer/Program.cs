// Stand-in for the game's servers: starts them on 127.0.0.1 with two known players and serves until stopped.
using System;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : GameServer.DefaultPort;
        using (var server = new GameServer())
        {
            server.Start(port);
            // The known players: the hub account holding shard 4242 signs in as Mina (host: --account 4242),
            // and Juno's town (4343) is there to visit.
            server.AddPlayer(4242, "Mina");
            server.AddPlayer(4343, "Juno");
            System.Console.WriteLine("GameServer: entry meta at " + server.EntryMetaUrl + ", DS on " + server.DsPort + ", TS on " + server.TsPort);
            var stop = new ManualResetEvent(false);
            System.Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
        }
    }
}
