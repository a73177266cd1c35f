// The host's part: starts the scene and runs a few seconds of frames, as Unity's player loop would.
using System;
using System.IO;
using DefaultNamespace.Survival.Ai.Enemy;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            var scene = Scene.Build(Path.Combine(Path.GetTempPath(), "survival-example"), new Vector3(0, 0, 10));
            var fabric = scene.Container.Resolve<EnemyFabric>();
            fabric.Create("Crab", TypeManager.Crab, new Vector3(3, 0, 0));
            fabric.Create("Zombie", TypeManager.ZombieTutorial, Vector3.zero);
            Engine.Run(3f);
            foreach (var enemy in fabric.GetManagers().Values)
            {
                var p = enemy.GetObject.transform.position;
                Console.WriteLine(enemy.GetUid + " at (" + p.x + ", " + p.y + ", " + p.z + ")");
            }
        }
    }
}
