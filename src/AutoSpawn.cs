using UnityEngine;
using UnityEngine.Networking;

public class AutoSpawn : NetworkBehaviour
{
    public override void OnStartServer()
    {
        NetworkServer.Spawn(gameObject);
    }
    
    /// <summary>
    /// Also spawns from Start whenever a server is already active.
    /// </summary>
    void Start() {
     if (NetworkServer.active) {
       NetworkServer.Spawn(gameObject);
     }
   }
}
