using UnityEngine;
using UnityEngine.Networking;

public class NetworkLocalTransformSync : NetworkBehaviour
{
    

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Only the server writes these values. Clients receive them through the hooks.
        if (NetworkServer.active)
        {
            //Update the SyncVars
            LocalPosition = transform.localPosition;
            LocalRotation = transform.localRotation;
        }
    }

    // Hook functions execute code on the client
    // when the SyncVar changes.
    public void OnLocalPositionChange(Vector3 position)
    {
        transform.localPosition = position;
    }
    
    public void OnLocalRotationChange(Quaternion rotation)
    {
        transform.localRotation = rotation;
    }

    /// <summary>
    /// Local rather than world values are synced, so the object keeps its place relative to its
    /// parent on each client.
    /// </summary>
    [SyncVar(hook = "OnLocalPositionChange")]
    Vector3 LocalPosition;

    [SyncVar(hook = "OnLocalRotationChange")]
    Quaternion LocalRotation;
}
