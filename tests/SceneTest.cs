using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The stand-in's state is static: each test starts from a reset engine with the game's scenes.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        Scenes.Register();
    }
}
