/*
 * Checks the headset-side scripts: a danger sign that on each Update moves to its vegetable and
 * turns toward the headset, and a camera script whose Start turns off VRSettings.showDeviceView.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.VR;
using Xunit;

public class HeadsetTests : SceneTests
{
    [Fact]
    public void SignFollowsTheVegetableAndFacesTheHeadset()
    {
        Transform veg = new GameObject("Carrot").transform;
        veg.position = new Vector3(1, 1, 0);
        DangerSignPopup sign = new GameObject("Sign").AddComponent<DangerSignPopup>();
        sign.activeVegetable = veg;
        sign.hololens = new GameObject("Headset").transform;
        sign.hololens.position = new Vector3(6, 1, 0);
        sign.gameObject.SendMessage("Update");
        Assert.Equal(new Vector3(1, 1, 0), sign.transform.position);
        Quaternion q = sign.transform.rotation;
        // Expects a quarter turn about y: the headset lies 5 units along +x from the sign, and
        // half of 90 degrees gives sin and cos of about 0.7071.
        Assert.Equal(new[] { 0, 0.7071, 0, 0.7071 }, new double[] { q.x, q.y, q.z, q.w }.Select(v => Math.Round(v, 4)));
        veg.position = new Vector3(1, 2, 0);
        sign.gameObject.SendMessage("Update");
        Assert.Equal(new Vector3(1, 2, 0), sign.transform.position);
    }

    [Fact]
    public void HeadsetViewIsNotMirroredToTheDesktop()
    {
        new GameObject("Camera").AddComponent<DisableMirroring>().gameObject.SendMessage("Start");
        Assert.False(VRSettings.showDeviceView);
    }
}
