using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A network test: the server stand-in runs in-process on a free loopback port; this program is
/// the first player and the others play over raw sockets.
/// </summary>
public abstract class NetTest : SceneTest
{
    protected GameServer server;

    /// <summary>A player at the other end of the server, speaking the protocol by hand.</summary>
    protected sealed class RawPlayer : IDisposable
    {
        private readonly TcpClient tcp = new TcpClient();
        private readonly StreamWriter writer;
        private readonly BlockingCollection<JsonElement> received = new BlockingCollection<JsonElement>();
        public long matchId;

        public RawPlayer(int port, string nick)
        {
            tcp.Connect(IPAddress.Loopback, port);
            writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            StreamReader reader = new StreamReader(tcp.GetStream());
            new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        received.Add(JsonDocument.Parse(line).RootElement);
                    }
                }
                catch (IOException)
                {
                }
            }) { IsBackground = true }.Start();
            Send("join", nick);
        }

        public void Send(params string[] message)
        {
            writer.WriteLine(JsonSerializer.Serialize(new object[] { matchId, message }));
        }

        /// <summary>The next message with this command, while the game runs frames.</summary>
        public JsonElement Expect(string command, double seconds = 10)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds)
            {
                if (received.TryTake(out JsonElement message, 5))
                {
                    if (message[0].GetString() == "new")
                    {
                        matchId = message[1].GetInt64();
                    }
                    if (message[0].GetString() == command)
                    {
                        return message;
                    }
                }
                Engine.Frame();
            }
            throw new TimeoutException("no " + command);
        }

        public void Dispose()
        {
            tcp.Close();
        }
    }

    protected static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>Runs frames, at the clock's pace for the network, until the condition holds.</summary>
    protected static void WaitFor(Func<bool> condition)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed.TotalSeconds < 10, "timed out");
            Engine.Frame();
            Thread.Sleep(2);
        }
    }

    protected void StartServer(int players, int port = 0)
    {
        server = new GameServer(port, players).Start();
        GlobalData.host = "127.0.0.1";
        GlobalData.port = server.Port;
    }

    /// <summary>From the logo into the network lobby, joined as nick.</summary>
    protected static void Join(string nick)
    {
        Wait(2);
        Click("NetworkButton");
        Wait(1);
        Host.Type("InputFieldNet", nick);
    }

    /// <summary>Waits until the lobby shows nick at this side, so the next player joins after it.</summary>
    protected static void Seated(char side, string nick)
    {
        WaitFor(() => Text("name_" + side) == nick);
    }

    protected static string Text(string name)
    {
        GameObject go = GameObject.Find(name);
        return go == null ? null : go.GetComponent<Text>().text;
    }

    public override void Dispose()
    {
        server?.Stop();
        base.Dispose();
    }
}
