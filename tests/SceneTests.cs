using UnityEngine;
using Xunit;

// The stand-in's scene is static, so the tests run one at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTests
{
    protected SceneTests()
    {
        Scene.Clear();
    }
}
