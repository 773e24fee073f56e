/*
 * Opens the server connection when START_CLIENT is broadcast; if the connect fails it logs a
 * message and broadcasts RECONNECT instead. After a successful connect it sends a join with
 * GlobalData.nick and starts the reader. Update later moves the reader's messages into
 * GlobalData.queue in arrival order and turns the dropped flag into GlobalData.lost. Close nulls
 * tcp before it closes the socket, so the reader of a connection closed here ends without
 * reporting a drop; only a connection that ends while it is still current sets dropped.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using UnityEngine;

/// <summary>
/// The connection to the game server: one JSON array a line each way. A reader thread collects
/// the server's messages and Update hands them to GlobalData.queue on the main thread.
/// </summary>
public class Client : MonoBehaviour
{
    public long matchId;
    public bool start;
    private TcpClient tcp;
    private StreamWriter writer;
    private readonly ConcurrentQueue<List<object>> received = new ConcurrentQueue<List<object>>();
    /// <summary>
    /// Written by the reader thread and read and cleared by Update on the main thread; volatile so
    /// that Update sees the reader's write.
    /// </summary>
    private volatile bool dropped;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Messenger.AddListener(GameEvent.START_CLIENT, Connect);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener(GameEvent.START_CLIENT, Connect);
        Close();
    }

    private void Update()
    {
        while (received.TryDequeue(out List<object> message))
        {
            GlobalData.queue.Enqueue(message);
        }
        if (dropped)
        {
            dropped = false;
            GlobalData.lost = true;
        }
    }

    private void Connect()
    {
        TcpClient connection = new TcpClient();
        try
        {
            connection.Connect(GlobalData.host, GlobalData.port);
        }
        catch (SocketException)
        {
            connection.Close();
            Actions.LogMessage("No connection to the server");
            Messenger.Broadcast(GameEvent.RECONNECT);
            return;
        }
        // tcp is set only after a successful connect, so Read's comparison with it tells this
        // connection apart from one that Close has already replaced with null.
        tcp = connection;
        writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
        start = true;
        new Thread(Read) { IsBackground = true }.Start(connection);
        // Outgoing messages have a leading number (0 here) and then a [command, args...] array, so
        // this line writes [0,["join", nick]].
        SendData(new List<object> { 0L, new List<object> { "join", GlobalData.nick } });
        Actions.ShowHideNetInput();
    }

    /// <summary>
    /// Runs on the reader thread; a connection that ends while still open here was dropped by the
    /// server.
    /// </summary>
    private void Read(object state)
    {
        TcpClient connection = (TcpClient)state;
        try
        {
            StreamReader reader = new StreamReader(connection.GetStream(), Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                using (JsonDocument doc = JsonDocument.Parse(line))
                {
                    received.Enqueue((List<object>)Convert(doc.RootElement));
                }
            }
        }
        catch (IOException)
        {
        }
        catch (System.ObjectDisposedException)
        {
        }
        if (tcp == connection)
        {
            dropped = true;
        }
    }

    /// <summary>
    /// Arrays become List&lt;object&gt;, numbers become long through GetInt64, and strings become
    /// their text; other kinds become their JsonElement.ToString form. For example,
    /// [3,["move","a"]] gives a List holding 3L and a List holding "move" and "a".
    /// </summary>
    private static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Array:
                List<object> list = new List<object>();
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(Convert(item));
                }
                return list;
            case JsonValueKind.Number:
                return e.GetInt64();
            default:
                return e.ToString();
        }
    }

    public void SendData(List<object> data)
    {
        try
        {
            // writer is null before Connect and after Close, so the ?. makes SendData do nothing
            // then; an IOException from a broken stream is swallowed.
            writer?.WriteLine(JsonSerializer.Serialize(data));
        }
        catch (IOException)
        {
        }
    }

    public void Close()
    {
        TcpClient connection = tcp;
        tcp = null;
        writer = null;
        start = false;
        matchId = 0;
        connection?.Close();
    }
}
