/*
 * Spawns enemies and keeps them in a dictionary keyed by GameObject instance id. Create
 * instantiates the prefab chosen by uid through the DI container, parents it under the "Enemies"
 * object, attaches a disabled DropContainerComponent and picks a manager class from TypeManager.
 * It then calls Initialize, registers the manager and only afterwards calls StartEnemy. Initialize
 * (Zenject IInitializable) creates the parent object. Destroy removes a single enemy, and
 * DestroyAllEnemies empties the registry. Both remove health bars, destroy GameObjects and call
 * the manager's Clear.
 */
using System;
using System.Collections.Generic;
using DamageSystem.HelthBar;
using Survival.Ai.Crab;
using DefaultNamespace.Survival.Ai.Enemy.ZombieAI;
using DefaultNamespace.Survival.Ai.Enemy.ZombieCommando;
using DefaultNamespace.Survival.Ai.Enemy.ZombieCommandoOnRaft;
using DefaultNamespace.Survival.Ai.Enemy.ZombieSoldier;
using DefaultNamespace.Survival.Ai.Enemy.ZombieSoldierWalking;
using DefaultNamespace.Survival.Ai.Enemy.ZombieSwimmerAI;
using DefaultNamespace.Survival.Ai.Enemy.ZombieSwimmerOnRaft;
using DefaultNamespace.Survival.Ai.EnemyShark;
using Statistics.Signals;
using Survival.Ai.Enemy.Interfaces;
using Survival.Components;
using Survival.Controllers;
using Survival.Signals;
using Survival.Widgets.UI.Group.Window;
using Acme.Utils;
using Zenject;
using UnityEngine;

namespace DefaultNamespace.Survival.Ai.Enemy
{
    public class EnemyFabric : IInitializable
    {
        private readonly UIModelEnemy _modelEnemy;
        private readonly EnemyModels _enemyModels;
        private readonly DiContainer _di;
        private readonly HealthBarManager _barManager;

        private Transform _parent;

        private readonly StatisticsInc _statisticsInc;
        private readonly DropContainerManager _containerManager;
        private readonly EnemyDestroy _enemyDestroy;
        private readonly GameTimer _gameTimer;

        /// <summary>
        /// Keyed by GameObject.GetInstanceID(). BaseEnemyManager.OnDie and the container's
        /// OnDestroy handler pass the same id to Destroy.
        /// </summary>
        private Dictionary<int, IEnemyManager> _enemies;

        public EnemyFabric(UIModelEnemy modelEnemy, EnemyModels enemyModels, HealthBarManager barManager, DiContainer di,
            StatisticsInc statisticsInc, DropContainerManager containerManager, EnemyDestroy enemyDestroy, GameTimer gameTimer)
        {
            _modelEnemy = modelEnemy;
            _enemyModels = enemyModels;
            _di = di;
            _barManager = barManager;
            _statisticsInc = statisticsInc;
            _containerManager = containerManager;
            _enemyDestroy = enemyDestroy;
            _gameTimer = gameTimer;

            _enemies = new Dictionary<int, IEnemyManager>();
        }

        public void Initialize()
        {
            CreateParent();
        }

        private void CreateParent()
        {
            _parent = new GameObject("Enemies").transform;
        }

        /// <summary>
        /// Spawns at the world origin with zero rotation.
        /// </summary>
        public IEnemyManager Create(string uid, TypeManager typeManager) => Create(uid, typeManager, Vector3.zero, Vector3.zero);

        /// <summary>
        /// Spawns at the given point with zero rotation.
        /// </summary>
        public IEnemyManager Create(string uid, TypeManager typeManager, Vector3 point) => Create(uid, typeManager, point, Vector3.zero);
        
        public IEnemyManager Create(string uid, TypeManager typeManager, Vector3 point, Vector3 angle)
        {
            // A null or empty uid returns null before anything is instantiated.
            if (String.IsNullOrEmpty(uid))
                return null;

            // Zenject's InstantiatePrefab injects the prefab's components. If the uid has no
            // prefab entry, UIModelEnemy.Get returns the first prefab in its list.
            GameObject newEnemy = _di.InstantiatePrefab(_modelEnemy.Get(uid));
            newEnemy.SetActive(true);
            newEnemy.transform.position = point;
            newEnemy.transform.eulerAngles = angle;
            newEnemy.transform.SetParent(_parent);

            // These start as Enemy. On death OnDie or MakeDropContainer switches the layer to
            // DropContainer.
            newEnemy.tag = "Enemy";
            newEnemy.layer = LayerMask.NameToLayer("Enemy");

            // Null when the uid is missing from EnemyModels, and Initialize then fails on Clone.
            EnemyModel model = _enemyModels.Get(uid);
            IEnemyManager enemy = GetManager(typeManager);

            // AddComponent does not go through Zenject, so the component is injected by hand. It
            // starts disabled, and the managers enable it when the enemy dies.
            var comp = newEnemy.AddComponent<DropContainerComponent>();
            comp.Type = DropContainerManager.Container.ContainerType.Enemy;
            comp.Uid = model.ContainerId;
            _di.Inject(comp);
            comp.enabled = false;

            _containerManager.CreateContainer(newEnemy);

            // When the container is destroyed, the enemy is removed with player=true, which counts
            // a kill. If the id is already gone, Destroy returns early.
            comp.OnDestroy += () => Destroy(newEnemy.GetInstanceID());

            // Initialize runs before registration and StartEnemy runs after it, so handlers of the
            // EnemyCreate signal fired inside StartEnemy can already find this manager in
            // _enemies.
            enemy.Initialize(newEnemy, model);
            _enemies.Add(newEnemy.GetInstanceID(), enemy);
            
            enemy.StartEnemy();

            // Enemies spawned while the game timer is paused start paused, except the Shark.
            if (_gameTimer.IsPause && uid != "Shark")
            {
                enemy.Pause();
            }
            
            return enemy;
        }

        /// <summary>
        /// An unknown id returns early, so a repeated call for the same enemy does nothing. With
        /// player=true the kill statistic is incremented. With false the EnemyDestroy signal fires
        /// instead, which BaseEnemyManager.OnDie already fires itself before calling this method.
        /// </summary>
        public void Destroy(int uid, bool player = true)
        {
            D.Plain("[EnemyFabric] Destroy!!! " + uid).Red.Log();
            if (!_enemies.ContainsKey(uid))
                return;
            
            try
            {
                if (player)
                {
                    _statisticsInc.Fire("player.enemyKills");
                }
                else
                {
                    _enemyDestroy.Fire(_enemies[uid]);
                }


                _barManager.Remove(_enemies[uid].GetObject);

                if (_enemies[uid].GetObject != null)
                {
                    GameObject.Destroy(_enemies[uid].GetObject);
                }

                if (_enemies.ContainsKey(uid))
                {
                    // Clear runs after destruction is requested. Unity destroys at the end of the
                    // frame, so the view's OnPickup still reaches a live component.
                    _enemies[uid].Clear();
                    _enemies.Remove(uid);
                }
            }
            catch (KeyNotFoundException e)
            {
                Debug.LogError("[EnemyFabric.Destroy] Not key " + e.Message);
            }
        }

        /// <summary>
        /// Fires EnemyDestroy for every enemy but records no kill statistics. If a signal handler
        /// changes _enemies during the loop, enumeration throws InvalidOperationException and the
        /// remaining entries are skipped, but the dictionary is still cleared afterwards.
        /// </summary>
        public void DestroyAllEnemies()
        {
            lock (_enemies)
            {
                try
                {
                    foreach (var idEnemy in _enemies.Keys)
                    {
                        if (_enemies.TryGetValue(idEnemy, out IEnemyManager enemyManager))
                        {
                            _barManager.Remove(enemyManager.GetObject);
                            _enemyDestroy.Fire(enemyManager);
                        
                            if (enemyManager.GetObject != null)
                            {
                                GameObject.Destroy(enemyManager.GetObject);
                            }

                            enemyManager.Clear();
                        }
                    }
                }
                catch (System.InvalidOperationException exc)
                {
                    Debug.LogError("[EnemyFabric]" + exc.Message);
                }
            
                _enemies.Clear();
            }
        }

        public IEnemyManager GetManager(int uid)
        {
            return _enemies.TryGetValue(uid, out IEnemyManager manager) ? manager : null;
        }

        /// <summary>
        /// Returns the live dictionary itself, so any change a caller makes alters the factory's
        /// registry.
        /// </summary>
        public Dictionary<int, IEnemyManager> GetManagers()
        {
            return _enemies;
        }

        /// <summary>
        /// Compares against the model uid, such as "Shark", not the instance-specific uid, using a
        /// linear scan.
        /// </summary>
        public bool HasManager(string uid)
        {
            foreach (var enemy in _enemies)
            {
                if (enemy.Value.GetTruncateUid.Equals(uid))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Every manager passes through _di.Inject, which fills its [Inject] fields. An unhandled
        /// TypeManager value throws.
        /// </summary>
        private IEnemyManager GetManager(TypeManager type)
        {
            IEnemyManager manager;
            switch (type)
            {
                case TypeManager.Crab:
                    manager = new CrabManager();
                    break;
                case TypeManager.ZombieTutorial:
                    manager = new ManagerZombie();
                    break;
                case TypeManager.ZombieSwimmer:
                    manager = new ManagerSwimmer();
                    break;
                case TypeManager.ZombieSwimmerOnRaft:
                    manager = new ManagerSwimmerOnRaft();
                    break;
                case TypeManager.ZombieCommando:
                    manager = new ManagerCommando();
                    break;
                case TypeManager.ZombieCommandoOnRaft:
                    manager = new ManagerCommandoOnRaft();
                    break;
                case TypeManager.ZombieSoldier:
                    manager = new ManagerZombieSoldier();
                    break;
                case TypeManager.ZombieWalking:
                    manager = new ManagerZombieSoldierWalking();
                    break;
                case TypeManager.Shark:
                    manager = new ManagerEnemyShark();
                    break;
                default:
                    throw new ArgumentOutOfRangeException
                        ("Не определено создание менеджера врага в EnemyFabric", type, null);
            }

            _di.Inject(manager);
            return manager;
        }
    }
}
