using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;
using Zenject;

// The engine's scene is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The example's scene on a data folder of its own; Restart builds a new scene on the same data.
    /// </summary>
    public class TestScene
    {
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "survival-tests", Guid.NewGuid().ToString("N"));
        public SceneContext Context;

        public TestScene(Vector3 playerAt = default)
        {
            Restart(playerAt);
        }

        public void Restart(Vector3 playerAt = default)
        {
            Context = Scene.Build(DataPath, playerAt);
        }

        public T Get<T>() => Context.Container.Resolve<T>();

        public static void Frames(float seconds, float deltaTime = 0.02f) => Engine.Run(seconds, deltaTime);
    }
}
