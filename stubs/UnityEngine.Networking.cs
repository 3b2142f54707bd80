// A plain stand-in for Unity's networking: the server runs in this process, and a server object's
// SyncVars reach its copy on a client when the host sends them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Networking;

public class NetworkBehaviour : MonoBehaviour
{
    public bool isServer => NetworkServer.objects.Contains(gameObject);
    public virtual void OnStartServer() { }
}

public class SyncVarAttribute : Attribute
{
    public string hook;
}

public static class NetworkServer
{
    public static bool active { get; private set; }
    public static readonly List<GameObject> objects = new List<GameObject>();

    public static void Listen(int serverPort)
    {
        active = true;
        foreach (NetworkBehaviour script in GameObject.live.ToArray().SelectMany(o => o.GetComponents<NetworkBehaviour>()))
            script.OnStartServer();
    }

    public static void Shutdown()
    {
        active = false;
        objects.Clear();
    }

    public static void Spawn(GameObject obj)
    {
        objects.Add(obj);
    }

    // Calls, on the client's copy, the hook of each SyncVar with the server object's value.
    public static void SendSyncVars(NetworkBehaviour server, NetworkBehaviour client)
    {
        foreach (FieldInfo field in server.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            SyncVarAttribute sync = field.GetCustomAttribute<SyncVarAttribute>();
            if (sync != null) client.GetType().GetMethod(sync.hook).Invoke(client, new[] { field.GetValue(server) });
        }
    }
}
