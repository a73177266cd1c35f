// The host's part: builds by hand what the Unity scene and its assets hold, and runs the start.
using System;
using System.Collections;
using DefaultNamespace.Survival.Ai.Enemy;
using Survival.Ai.Behaviour.Components;
using Survival.Ai.Enemy;
using Survival.Installers;
using Survival.Widgets.UI.Controll;
using UnityEngine;
using Zenject;

namespace Example
{
    /// <summary>
    /// Builds the scene by hand: a tagged player, a raycaster, the enemy prefab list, and a
    /// SceneContext whose installer receives that list.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// All seven of these uids get the same zombie prefab object.
        /// </summary>
        public static readonly string[] ZombieUids =
        {
            "Zombie", "ZombieSwimmer", "ZombieSwimmerOnRaft", "ZombieCommando", "ZombieCommandoOnRaft",
            "ZombieSoldier", "ZombieWalking"
        };

        /// <summary>
        /// A new scene: the player (tagged "Player") at playerAt, the raycaster, the enemy prefabs and
        /// the installer, run through the scene context. dataPath is where the saved data lives.
        /// </summary>
        public static SceneContext Build(string dataPath, Vector3 playerAt)
        {
            Engine.Reset();
            Application.persistentDataPath = dataPath;

            var player = new GameObject("Player");
            player.tag = "Player";
            player.transform.position = playerAt;

            var caster = new GameObject("Raycaster").AddComponent<UIGameWorldRaycast>();
            // Sets the raycaster's serialized _damage field to 25 by overwriting it from JSON, the
            // same way Unity fills a field from scene data.
            JsonUtility.FromJsonOverwrite("{\"_damage\": 25}", caster);

            var models = ScriptableObject.CreateInstance<UIModelEnemy>();
            var field = typeof(UIModelEnemy).GetField("EnemyPrefabs", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var prefabs = (IList)Activator.CreateInstance(field.FieldType);
            Add(prefabs, "Crab", Crab());
            // A single prefab is built here and then added once for each zombie uid; Shark gets a
            // separate prefab made by the same builder.
            var zombie = Zombie("Zombie");
            foreach (var uid in ZombieUids)
            {
                Add(prefabs, uid, zombie);
            }
            Add(prefabs, "Shark", Zombie("Shark"));
            field.SetValue(models, prefabs);

            var context = new GameObject("SceneContext");
            // The installer receives its models before Run, which installs the bindings and builds
            // the scene from them.
            var installer = context.AddComponent<GameInstaller>();
            installer.ModelEnemy = models;
            var scene = context.AddComponent<SceneContext>();
            scene.Installers.Add(installer);
            scene.Run();
            return scene;
        }

        private static void Add(IList prefabs, string uid, GameObject prefab)
        {
            // Creates an entry of the list's element type, taken from its first generic argument;
            // that type must have public Uid and Prefab fields.
            var entry = Activator.CreateInstance(prefabs.GetType().GetGenericArguments()[0]);
            entry.GetType().GetField("Uid").SetValue(entry, uid);
            entry.GetType().GetField("Prefab").SetValue(entry, prefab);
            prefabs.Add(entry);
        }

        private static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            // The template is inactive, so its components run no Update of their own; only the
            // copies made from it act.
            prefab.SetActive(false);
            prefab.AddComponent<Animator>();
            prefab.AddComponent<CapsuleCollider>();
            prefab.AddComponent<CharacterController>();
            prefab.AddComponent<BaseDamageableView>();
            return prefab;
        }

        private static GameObject Zombie(string name)
        {
            var prefab = Prefab(name);
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent<UniversalMove>();
            prefab.AddComponent<UniversalAttack>();
            return prefab;
        }

        private static GameObject Crab()
        {
            var prefab = Prefab("Crab");
            prefab.AddComponent<Mortal>();
            prefab.AddComponent<Mover>();
            prefab.AddComponent<WalkerRandom>();
            // Persecutor starts disabled, so at first only WalkerRandom sets the crab's target.
            prefab.AddComponent<Persecutor>().enabled = false;
            prefab.AddComponent<Attacker>();
            return prefab;
        }
    }
}
