// Stand-in for Photon's cloud server, in process (no sockets, no address): rooms by name and game
// version with their actors, relaying what one actor sends to the others, and a second player that
// the start plays through it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PhotonServer
{
    internal class Room
    {
        public string name, version;
        public readonly List<int> actors = new List<int>();
        public int next = 1, master;
        /// <summary>Instantiations still standing, by instantiation id, for actors who join later.</summary>
        public readonly Dictionary<int, Action> cache = new Dictionary<int, Action>();
        /// <summary>The last values streamed for each view.</summary>
        public readonly Dictionary<int, object[]> streams = new Dictionary<int, object[]>();

        public int Join()
        {
            int a = next++;
            actors.Add(a);
            if (master == 0) master = a;
            return a;
        }

        /// <summary>Sends to every other actor; the local client receives on a later frame.</summary>
        public void Relay(int from, Action deliver, int cacheKey)
        {
            if (cacheKey != 0) cache[cacheKey] = deliver;
            if (PhotonNetwork.room == this && PhotonNetwork.actor != from) PhotonNetwork.inbox.Enqueue(deliver);
        }
    }

    static readonly List<Room> rooms = new List<Room>();
    static int second, secondViews;

    internal static void Reset() { rooms.Clear(); second = 0; secondViews = 0; }
    internal static Room FindOpen(string version) { return rooms.FirstOrDefault(r => r.version == version); }
    internal static Room Create(string name, string version)
    {
        var r = new Room { name = name ?? "Room" + (rooms.Count + 1), version = version };
        rooms.Add(r);
        return r;
    }

    /// <summary>The last values streamed for a view in the local client's room.</summary>
    public static object[] LastStream(int viewID)
    {
        return PhotonNetwork.room != null && PhotonNetwork.room.streams.TryGetValue(viewID, out object[] v) ? v : null;
    }

    // The second player, played by the start.

    /// <summary>Opens a room of that game version before the local client connects.</summary>
    public static void OpenRoom(string version) { Create(null, version); }

    static Room SecondRoom()
    {
        Room r = PhotonNetwork.room ?? rooms.FirstOrDefault();
        if (r == null) throw new InvalidOperationException("no room is open");
        if (second == 0) second = r.Join();
        return r;
    }

    public static void Spawn(GameObject prefab, Vector3 position)
    {
        Room r = SecondRoom();
        int first = PhotonNetwork.FirstId(second, ref secondViews, prefab), owner = second;
        r.Relay(second, () => PhotonNetwork.Spawn(prefab, position, Quaternion.identity, owner, first), first);
    }

    public static void Stream(int viewID, params object[] values)
    {
        Room r = SecondRoom();
        r.streams[viewID] = values;
        r.Relay(second, () => PhotonNetwork.ReceiveStream(viewID, values), 0);
    }

    public static void Rpc(int viewID, string method, params object[] args)
    {
        SecondRoom().Relay(second, () => PhotonNetwork.ReceiveRpc(viewID, method, args), 0);
    }

    public static void Destroy(int instantiationId)
    {
        Room r = SecondRoom();
        r.cache.Remove(instantiationId);
        r.Relay(second, () => PhotonNetwork.DestroyInstance(instantiationId), 0);
    }
}
