/*
 * Turns on every ObjectsToInitialize entry at Start; then, on the first Update with a network
 * server active, spawns each NeedsSpawn object and sets Spawned so this happens once.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Initializer : MonoBehaviour
{
    public GameObject[] ObjectsToInitialize;
    public GameObject[] NeedsSpawn;
    bool Spawned = false;
    void Start()
    {
        foreach (var o in ObjectsToInitialize)
        {
            o.active = true;
        }
    }
    
    void Update()
    {
        if (Spawned) return;
        if (!NetworkServer.active) return;
        Debug.Log("Auto spawning");
        
        foreach (var o in NeedsSpawn)
        {
            NetworkServer.Spawn(o);
        }
        
        Spawned = true;
    }
}
