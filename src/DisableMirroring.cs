using UnityEngine;
using UnityEngine.VR;

/// <summary>
/// Stops the headset view being mirrored to the desktop window for the whole session.
/// </summary>
public class DisableMirroring : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        VRSettings.showDeviceView = false;
    }
}
