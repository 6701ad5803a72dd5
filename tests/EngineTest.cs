using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine.
public abstract class EngineTest
{
    protected EngineTest() { Engine.Reset(); }

    protected static T Add<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }
}
