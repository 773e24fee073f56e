// Stands in for the game's server (not rebuilt): it fills matches in join order, relays each
// player's moves to every player of the match, and keeps a top-ten records table in memory.
// One JSON array a line over TCP on loopback.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public sealed class GameServer
{
    private sealed class Player
    {
        public TcpClient tcp;
        public StreamWriter writer;
        public string nick;
        public char side;
        public Match match;
        public bool ready;
    }

    private sealed class Match
    {
        public long id;
        public readonly List<Player> players = new List<Player>();
    }

    private static readonly string[] relayed = { "cubes", "choise", "add", "move", "next", "timer" };
    private const string seats = "swne";
    private readonly TcpListener listener;
    private readonly int size;
    private readonly object gate = new object();
    private readonly List<Player> connected = new List<Player>();
    private readonly List<KeyValuePair<string, int>> records = new List<KeyValuePair<string, int>>();
    private Match filling;
    private long lastMatchId;

    public GameServer(int port, int players)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        size = players;
    }

    public int Port
    {
        get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
    }

    public GameServer Start()
    {
        listener.Start();
        new Thread(Accept) { IsBackground = true }.Start();
        return this;
    }

    /// <summary>Stops listening and drops every connection, as a server that goes away.</summary>
    public void Stop()
    {
        listener.Stop();
        lock (gate)
        {
            foreach (Player p in connected)
            {
                p.match = null;
                p.tcp.Close();
            }
        }
    }

    private void Accept()
    {
        try
        {
            while (true)
            {
                TcpClient tcp = listener.AcceptTcpClient();
                new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    private void Serve(TcpClient tcp)
    {
        Player p = new Player { tcp = tcp, writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" } };
        lock (gate)
        {
            connected.Add(p);
        }
        try
        {
            StreamReader reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                using (JsonDocument doc = JsonDocument.Parse(line))
                {
                    List<string> body = doc.RootElement[1].EnumerateArray().Select(e => e.ToString()).ToList();
                    lock (gate)
                    {
                        Handle(p, body[0], body.Skip(1).ToList());
                    }
                }
            }
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        catch (JsonException)
        {
        }
        lock (gate)
        {
            connected.Remove(p);
            Leave(p);
        }
        tcp.Close();
    }

    private void Handle(Player p, string command, List<string> args)
    {
        if (command == "join")
        {
            Join(p, args[0]);
        }
        else if (p.match == null)
        {
            return;
        }
        else if (command == "ready")
        {
            p.ready = true;
            if (p.match.players.All(x => x.ready))
            {
                Send(p.match.players, "ready");
            }
        }
        else if (command == "records")
        {
            Records(p, int.Parse(args[0]));
        }
        else if (relayed.Contains(command))
        {
            Send(p.match.players, new object[] { command }.Concat(args).ToArray());
        }
    }

    /// <summary>Seats the player at the first free side of the match being filled.</summary>
    private void Join(Player p, string nick)
    {
        if (filling == null)
        {
            filling = new Match { id = ++lastMatchId };
        }
        p.nick = nick;
        p.match = filling;
        p.side = seats.First(s => filling.players.All(x => x.side != s));
        filling.players.Add(p);
        filling.players.Sort((a, b) => seats.IndexOf(a.side) - seats.IndexOf(b.side));
        object[] list = filling.players.Select(x => new object[] { x.nick, x.side.ToString() }).ToArray();
        Send(filling.players, "new", filling.id, list);
        if (filling.players.Count == size)
        {
            Send(filling.players, "start");
            filling = null;
        }
    }

    private void Leave(Player p)
    {
        Match match = p.match;
        if (match == null)
        {
            return;
        }
        p.match = null;
        match.players.Remove(p);
        Send(match.players, "lost", p.side.ToString());
    }

    /// <summary>Places the player's points in the top ten and answers that player alone.</summary>
    private void Records(Player p, int points)
    {
        int position = records.FindIndex(r => r.Value < points);
        if (position < 0)
        {
            position = records.Count;
        }
        records.Insert(position, new KeyValuePair<string, int>(p.nick, points));
        if (records.Count > 10)
        {
            records.RemoveAt(10);
        }
        object[] table = records.Select(r => new object[] { r.Key, r.Value.ToString() }).ToArray();
        Send(new List<Player> { p }, "records", table, Math.Min(position, 10).ToString());
    }

    private static void Send(List<Player> to, params object[] message)
    {
        string line = JsonSerializer.Serialize(message);
        foreach (Player p in to)
        {
            try
            {
                p.writer.WriteLine(line);
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }

    public static void Main(string[] args)
    {
        int port = 9927;
        int players = 2;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port")
            {
                port = int.Parse(args[i + 1]);
            }
            else if (args[i] == "--players")
            {
                players = int.Parse(args[i + 1]);
            }
        }
        GameServer server = new GameServer(port, players).Start();
        Console.WriteLine("Game server stand-in on 127.0.0.1:" + server.Port + ", matches of " + players + " players");
        Thread.Sleep(Timeout.Infinite);
    }
}
