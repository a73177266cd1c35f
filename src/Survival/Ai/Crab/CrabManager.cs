/*
 * IEnemyManager for crabs that does not derive from BaseEnemyManager. Behaviour and hit points
 * live in CrabBrain. StartEnemy sends the fight analytics event for every crab and fires
 * EnemyCreate, and there is no step table. When DoDamage is lethal, the crab becomes a drop
 * container and grants experience. EnemyFabric.Destroy is not called here, so the crab stays
 * registered until its DropContainerComponent raises OnDestroy or DestroyAllEnemies runs.
 */
using DefaultNamespace.Survival.Ai.Enemy;
using Survival.Ai.Enemy.Interfaces;
using Survival.Components;
using Survival.Signals;
using UnityEngine;
using Zenject;

namespace Survival.Ai.Crab
{
    public class CrabManager : IEnemyManager
    {
        private EnemyModel _model;
        private GameObject _obj;

        private DropContainerComponent _dropContainer;
        private CrabBrain _brain;
        
        [Inject] private Acme.Analytics.AnalyticsManager _analytics;
        
        [Inject] protected readonly AddExpirience _addExpirience;
        
        [Inject] private EnemyCreate _enemyCreate;
        [Inject] private EnemyDestroy _enemyDestroy;

        /// <summary>
        /// Model uid followed by the instance id, the same form as BaseEnemyManager.GetUid.
        /// </summary>
        public string GetUid => GetTruncateUid + _obj.GetInstanceID();
        public string GetTruncateUid => _model.Uid;
        public EnemyModel GetModel => _model;
        public GameObject GetObject => _obj;
        
        public void Pause() => _brain.Pause = true;

        public void Resume() => _brain.Pause = false;

        public void Clear() => _brain.Clear();

        /// <summary>
        /// CrabBrain is built from the cloned model, so the crab's stats come from this instance's
        /// copy.
        /// </summary>
        public void Initialize(GameObject obj, EnemyModel model)
        {
            _obj = obj;
            _model = model.Clone();
            _brain = new CrabBrain(obj, _model);
            _dropContainer = obj.GetComponent<DropContainerComponent>();
        }

        public void StartEnemy()
        {
            _analytics.Event("fight.start");
            _enemyCreate.Fire(this);
        }

        public void DoDamage(float damage)
        {
            // CrabBrain.Damage returns true when this hit is lethal.
            if (_brain.Damage(damage))
            {
                OnDie();
            }
        }

        private void OnDie()
        {
            MakeDropContainer();
            _addExpirience.Fire(GetModel.Exp);
        }

        /// <summary>
        /// Same steps as BaseEnemyManager.MakeDropContainer. It enables the container, moves the
        /// crab to the DropContainer layer, turns its capsule into a trigger, disables the
        /// CharacterController and fires EnemyDestroy.
        /// </summary>
        private void MakeDropContainer()
        {
            _dropContainer.enabled = true;
            _obj.layer = LayerMask.NameToLayer("DropContainer");

            var collider = _obj.GetComponent<CapsuleCollider>();
            if (collider != null)
            {
                collider.isTrigger = true;
            }

            var controller = _obj.GetComponent<CharacterController>();
            if (controller != null)
            {
                controller.enabled = false;
            }
            
            _enemyDestroy.Fire(this);
        }
    }
}
