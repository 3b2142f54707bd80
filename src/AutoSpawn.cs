using UnityEngine;
using UnityEngine.Networking;

public class AutoSpawn : NetworkBehaviour
{
    public override void OnStartServer()
    {
        NetworkServer.Spawn(gameObject);
    }
    
    /// <summary>
    /// Also spawns from Start when a server is active and it isn't spawned yet.
    /// </summary>
    void Start() {
     if (NetworkServer.active && !isServer) {
       NetworkServer.Spawn(gameObject);
     }
   }
}
