// Stand-in for Photon PUN's client library: connection and rooms, network instantiate and destroy,
// PhotonView with RPCs and streams. It talks to the in-process stand-in server of PhotonServer.cs;
// what the server sends reaches this client at the start of a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Only All exists in this stub; PUN's PhotonTargets also has other targets, such as Others and
/// MasterClient.
/// </summary>
public enum PhotonTargets { All }

/// <summary>Where the client stands; NetworkManager shows it.</summary>
public enum ConnectionState { Disconnected, Connecting, JoinedLobby, Joining, Joined }

public static class PhotonNetwork
{
    public static ConnectionState connectionStateDetailed;
    internal static PhotonServer.Room room;
    internal static int actor;
    internal static readonly Queue<Action> inbox = new Queue<Action>();
    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    static string version;
    static int views, sceneViews;
    static float nextSend;

    public static bool isMasterClient { get { return room != null && room.master == actor; } }

    internal static void Reset()
    {
        connectionStateDetailed = ConnectionState.Disconnected;
        room = null; actor = 0; inbox.Clear(); prefabs.Clear(); views = 0; sceneViews = 0; nextSend = 0;
        PhotonServer.Reset();
    }

    /// <summary>For the start: the prefabs that Unity would keep in a Resources folder.</summary>
    public static void RegisterPrefab(string name, GameObject prefab) { prefabs[name] = prefab; }

    internal static void SceneLoaded()
    {
        foreach (PhotonView v in EngineLoop.Roots().SelectMany(r => r.GetComponentsInChildren<PhotonView>(true)))
            if (v.viewID == 0) v.viewID = ++sceneViews;
    }

    /// <summary>Runs once a frame: what the server sent before this frame, then the streams, ten times a second.</summary>
    internal static void Service()
    {
        for (int n = inbox.Count; n > 0; n--) inbox.Dequeue()();
        if (room == null || Time.time < nextSend) return;
        nextSend = Time.time + 0.1f;
        foreach (PhotonView v in Views().Where(v => v.isMine && v.observed != null && v.viewID != 0))
        {
            var stream = new PhotonStream(true, new List<object>());
            EngineLoop.Call(v.observed, "OnPhotonSerializeView", stream, new PhotonMessageInfo());
            if (stream.values.Count == 0) continue;
            object[] values = stream.values.ToArray();
            int id = v.viewID;
            room.streams[id] = values;
            room.Relay(actor, () => ReceiveStream(id, values), 0);
        }
    }

    static IEnumerable<PhotonView> Views() { return EngineLoop.Roots().SelectMany(r => r.GetComponentsInChildren<PhotonView>(true)); }
    internal static PhotonView Find(int viewID) { return Views().FirstOrDefault(v => v.viewID == viewID); }

    internal static void ReceiveStream(int viewID, object[] values)
    {
        PhotonView v = Find(viewID);
        if (v != null && v.observed != null)
            EngineLoop.Call(v.observed, "OnPhotonSerializeView", new PhotonStream(false, values.ToList()), new PhotonMessageInfo());
    }

    static void Callback(string message) { EngineLoop.Broadcast(message); }

    public static void ConnectUsingSettings(string gameVersion)
    {
        version = gameVersion;
        connectionStateDetailed = ConnectionState.Connecting;
        inbox.Enqueue(() => { connectionStateDetailed = ConnectionState.JoinedLobby; Callback("OnJoinedLobby"); });
    }

    public static void JoinRandomRoom()
    {
        connectionStateDetailed = ConnectionState.Joining;
        inbox.Enqueue(() =>
        {
            PhotonServer.Room open = PhotonServer.FindOpen(version);
            if (open != null) { Enter(open); return; }
            connectionStateDetailed = ConnectionState.JoinedLobby;
            Callback("OnPhotonRandomJoinFailed");
        });
    }

    public static void CreateRoom(string roomName)
    {
        connectionStateDetailed = ConnectionState.Joining;
        inbox.Enqueue(() => Enter(PhotonServer.Create(roomName, version)));
    }

    static void Enter(PhotonServer.Room r)
    {
        room = r;
        actor = r.Join();
        connectionStateDetailed = ConnectionState.Joined;
        Callback("OnJoinedRoom");
        foreach (Action cached in r.cache.Values.ToList()) cached();
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        if (room == null) { Debug.LogError("PhotonNetwork.Instantiate of " + prefabName + " outside a room"); return null; }
        if (!prefabs.TryGetValue(prefabName, out GameObject prefab)) { Debug.LogError("PhotonNetwork.Instantiate: no prefab named " + prefabName); return null; }
        int first = FirstId(actor, ref views, prefab), owner = actor;
        room.Relay(actor, () => Spawn(prefab, position, rotation, owner, first), first);
        return Spawn(prefab, position, rotation, owner, first);
    }

    /// <summary>The first view id of an actor's next copy of prefab: actor x 1000 + n.</summary>
    internal static int FirstId(int owner, ref int counter, GameObject prefab)
    {
        int first = owner * 1000 + counter + 1;
        counter += prefab.GetComponentsInChildren<PhotonView>(true).Length;
        return first;
    }

    internal static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, int owner, int first)
    {
        var go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
        int id = first;
        foreach (PhotonView v in go.GetComponentsInChildren<PhotonView>(true))
        {
            v.viewID = id++;
            v.ownerId = owner;
            v.instantiationId = first;
        }
        return go;
    }

    public static void Destroy(GameObject go)
    {
        int inst = go.GetComponent<PhotonView>().instantiationId;
        UnityEngine.Object.Destroy(go);
        if (room == null) return;
        room.cache.Remove(inst);
        room.Relay(actor, () => DestroyInstance(inst), 0);
    }

    internal static void DestroyInstance(int instantiationId)
    {
        PhotonView v = Views().FirstOrDefault(x => x.instantiationId == instantiationId);
        if (v != null) UnityEngine.Object.Destroy(v.transform.root.gameObject);
    }

    /// <summary>Runs an RPC on the scripts of the view's object, enabled or not.</summary>
    internal static void Run(PhotonView view, string method, object[] args)
    {
        bool found = false;
        foreach (var script in view.GetComponents<UnityEngine.MonoBehaviour>())
        {
            MethodInfo m = EngineLoop.Method(script.GetType(), method);
            if (m == null || !m.IsDefined(typeof(RPC), false)) continue;
            found = true;
            ParameterInfo[] ps = m.GetParameters();
            // String arguments are converted to the parameter's type here; PUN passes RPC
            // arguments as sent, without such conversion.
            object[] converted = args.Select((a, i) => i < ps.Length && a is string s && ps[i].ParameterType != typeof(string)
                ? Convert.ChangeType(s, ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : a).ToArray();
            if (!EngineLoop.Call(script, method, converted))
                Debug.LogError("RPC " + method + " on " + view.name + " doesn't take " + args.Length + " argument(s)");
        }
        if (!found) Debug.LogError("PhotonView " + view.viewID + " on " + view.name + " has no method " + method + " marked [RPC]");
    }

    internal static void ReceiveRpc(int viewID, string method, object[] args)
    {
        PhotonView v = Find(viewID);
        if (v != null) Run(v, method, args);
    }
}

public class PhotonView : Behaviour
{
    public int viewID;
    public int ownerId;
    public int instantiationId;
    public Component observed;

    public bool isMine
    {
        get { return ownerId == 0 ? PhotonNetwork.isMasterClient : ownerId == PhotonNetwork.actor; }
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        PhotonNetwork.Run(this, methodName, parameters);
        if (viewID == 0 || PhotonNetwork.room == null) return;
        int id = viewID;
        PhotonNetwork.room.Relay(PhotonNetwork.actor, () => PhotonNetwork.ReceiveRpc(id, methodName, parameters), 0);
    }
}

public class PhotonStream
{
    public bool isWriting;
    internal readonly List<object> values;
    int read;
    internal PhotonStream(bool writing, List<object> values) { isWriting = writing; this.values = values; }
    public void SendNext(object value) { values.Add(value); }
    public object ReceiveNext() { return values[read++]; }
}

/// <summary>
/// Empty in this stub; PUN's PhotonMessageInfo carries the sender and a timestamp.
/// </summary>
public class PhotonMessageInfo { }

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}
