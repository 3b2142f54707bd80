// A plain stand-in for Unity's VR settings.
namespace UnityEngine.VR;

public static class VRSettings
{
    public static bool showDeviceView = true;
}
