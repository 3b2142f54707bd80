/*
 * Checks the networking scripts against the in-process server: automatic spawning around
 * NetworkServer.Listen, an initializer that activates objects at once but spawns only with an
 * active server, and a transform sync whose values reach the client only from an active server.
 */
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class NetworkTests : SceneTests
{
    [Fact]
    public void AutoSpawnSpawnsWhenTheServerStartsOrIsActive()
    {
        AutoSpawn early = new GameObject("Early").AddComponent<AutoSpawn>();
        early.gameObject.SendMessage("Start");
        // Before Listen, Start spawns nothing.
        Assert.Empty(NetworkServer.objects);
        AutoSpawn present = new GameObject("Present").AddComponent<AutoSpawn>();
        NetworkServer.Listen(7777);
        present.gameObject.SendMessage("Start");
        AutoSpawn late = new GameObject("Late").AddComponent<AutoSpawn>();
        late.gameObject.SendMessage("Start");
        // Each object is spawned once, in creation order, whether it existed before Listen or was
        // made after.
        Assert.Equal(new[] { early.gameObject, present.gameObject, late.gameObject }, NetworkServer.objects);
    }

    [Fact]
    public void InitializerActivatesThenSpawnsOnceTheServerIsActive()
    {
        GameObject hidden = new GameObject("Hidden") { active = false };
        GameObject needed = new GameObject("Needed");
        Initializer init = new GameObject("Initializer").AddComponent<Initializer>();
        init.ObjectsToInitialize = new[] { hidden };
        init.NeedsSpawn = new[] { needed };
        init.gameObject.SendMessage("Start");
        init.gameObject.SendMessage("Update");
        // Activation needs no server; spawning waits for one.
        Assert.True(hidden.active);
        Assert.Empty(NetworkServer.objects);
        NetworkServer.Listen(7777);
        init.gameObject.SendMessage("Update");
        init.NeedsSpawn = new[] { hidden };
        // A new list after the spawn adds nothing, so spawning happens once.
        init.gameObject.SendMessage("Update");
        Assert.Equal(new[] { needed }, NetworkServer.objects);
    }

    [Fact]
    public void LocalTransformReachesTheClientOnlyFromAnActiveServer()
    {
        NetworkLocalTransformSync server = new GameObject("Server").AddComponent<NetworkLocalTransformSync>();
        NetworkLocalTransformSync client = new GameObject("Client").AddComponent<NetworkLocalTransformSync>();
        server.transform.localPosition = new Vector3(1, 2, 3);
        server.transform.localRotation = new Quaternion(0, 1, 0, 0);
        client.transform.localPosition = new Vector3(5, 5, 5);
        server.gameObject.SendMessage("Update");
        NetworkServer.SendSyncVars(server, client);
        // Without a server the sent values are the defaults, which overwrite the client's (5, 5,
        // 5) with zeros.
        Assert.Equal(new Vector3(0, 0, 0), client.transform.localPosition);
        NetworkServer.Listen(7777);
        server.gameObject.SendMessage("Update");
        NetworkServer.SendSyncVars(server, client);
        // After Listen the server's Update stores its local position and rotation, and the hooks
        // copy them to the client.
        Assert.Equal(new Vector3(1, 2, 3), client.transform.localPosition);
        Assert.Equal(new Quaternion(0, 1, 0, 0), client.transform.localRotation);
    }
}
