using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);

/// <summary>
/// Static event hub: listeners are kept under an event name and called on Broadcast. A listener
/// may add or remove listeners while a broadcast runs; the running broadcast is not affected.
/// </summary>
public static class Messenger
{
    internal static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback handler)
    {
        eventTable.TryGetValue(eventType, out Delegate d);
        eventTable[eventType] = (Callback)d + handler;
    }

    public static void RemoveListener(string eventType, Callback handler)
    {
        if (eventTable.TryGetValue(eventType, out Delegate d))
        {
            eventTable[eventType] = (Callback)d - handler;
        }
    }

    public static void Broadcast(string eventType, MessengerMode mode = MessengerMode.DONT_REQUIRE_LISTENER)
    {
        eventTable.TryGetValue(eventType, out Delegate d);
        Callback callback = d as Callback;
        if (callback != null)
        {
            callback();
        }
        else if (mode == MessengerMode.REQUIRE_LISTENER)
        {
            throw new InvalidOperationException("No listener for " + eventType);
        }
    }
}

/// <summary>
/// The same hub for events that carry one argument.
/// </summary>
public static class Messenger<T>
{
    public static void AddListener(string eventType, Callback<T> handler)
    {
        Messenger.eventTable.TryGetValue(eventType, out Delegate d);
        Messenger.eventTable[eventType] = (Callback<T>)d + handler;
    }

    public static void RemoveListener(string eventType, Callback<T> handler)
    {
        if (Messenger.eventTable.TryGetValue(eventType, out Delegate d))
        {
            Messenger.eventTable[eventType] = (Callback<T>)d - handler;
        }
    }

    public static void Broadcast(string eventType, T arg1, MessengerMode mode = MessengerMode.DONT_REQUIRE_LISTENER)
    {
        Messenger.eventTable.TryGetValue(eventType, out Delegate d);
        Callback<T> callback = d as Callback<T>;
        if (callback != null)
        {
            callback(arg1);
        }
        else if (mode == MessengerMode.REQUIRE_LISTENER)
        {
            throw new InvalidOperationException("No listener for " + eventType);
        }
    }
}
