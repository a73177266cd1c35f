/*
 * Shared base for enemy controllers. It wires an enemy GameObject's move, attack, damage-view and
 * drop-container components, tracks hit points and runs a step-table state machine. Initialize
 * must come before StartEnemy: Initialize clones the model and subscribes to signals, and
 * StartEnemy resets the machine to step 0 and calls the subclass's ActionStart. When an
 * EnemyActionDone signal arrives for this enemy's uid, OnActionDone follows the current Step's
 * transition for that result and calls ActionStart again. DoDamage lowers hit points and updates
 * the health bar, and a lethal hit calls OnDie, which hands the enemy to EnemyFabric for removal.
 */
using System;
using System.Collections.Generic;
using DamageSystem.HealthBar;
using DamageSystem.HelthBar;
using DefaultNamespace.Survival.Ai.Enemy.Interfaces;
using DG.Tweening;
using Survival.Ai.Enemy;
using Survival.Ai.Enemy.Interfaces;
using Survival.Components;
using Survival.Signals;
using UnityEngine;
using Zenject;

namespace DefaultNamespace.Survival.Ai.Enemy
{
    public abstract class BaseEnemyManager : IEnemyManager
    {
        /// <summary>
        /// Not assigned in this class. OnActionDone reads it, so it must hold the steps before any
        /// action-done signal for this enemy arrives. Steps are matched by Step.Id, not by list
        /// position.
        /// </summary>
        protected List<Step> _sequence;

        /// <summary>
        /// Holds the Id of the current step, not an index into _sequence. StartEnemy resets it to
        /// 0, so the step with Id 0 is the entry step.
        /// </summary>
        protected int _markerForSequence = 0;

        protected EnemyModel _model;
        protected GameObject _obj;
        protected IEnemyMove _move;

        protected IEnemyAttack _attack;
        protected DropContainerComponent _dropContainer;
        protected BaseDamageableView _damageable;

        /// <summary>
        /// Starts at _model.MaxHP. DoDamage caps it at MaxHP but never clamps it at zero, so it can
        /// go negative.
        /// </summary>
        protected float _currentHp;

        protected UIHealthBarPanel _healthBar;

        /// <summary>
        /// Set on the first DoDamage, so "fight.counterattack" is sent at most once per manager
        /// instance. StartEnemy does not reset it.
        /// </summary>
        private bool _isAlreadyPlayerKickUs;

        /// <summary>
        /// OnDie sets it and StartEnemy clears it. DoDamage reads it so that a second lethal hit
        /// does not call OnDie again.
        /// </summary>
        protected bool _isDie;

        [Inject] protected EnemyActionDone _actionDone;
        [Inject] protected EnemyCreate _enemyCreate;
        [Inject] protected EnemyDestroy _enemyDestroy;
        [Inject] protected EnemyFabric _enemyFabric;
        [Inject] protected VehicleArrivedToPoint _vehicleArrivedToPoint;
        [Inject] protected readonly AddExpirience _addExpirience;

        [Inject] protected Acme.Analytics.AnalyticsManager _analytics;
        
        [Inject] private HealthBarManager _barManager;
        
        public abstract void ActionStart();

        public EnemyModel GetModel => _model;

        /// <summary>
        /// Model uid followed by the instance id, for example "Crab" and 12345 give "Crab12345".
        /// This tells apart enemies of the same type. Move and attack components receive it through
        /// SetUid, and OnActionDone compares incoming signals against it.
        /// </summary>
        public string GetUid => _model.Uid + _obj.GetInstanceID();
        public string GetTruncateUid => _model.Uid;

        public GameObject GetObject => _obj;

        /// <summary>
        /// Components are fetched here before StartEnemy uses them. _attack may be null: Listen,
        /// StartEnemy, Pause and OnDie check for that.
        /// </summary>
        public void Initialize(GameObject obj, EnemyModel model)
        {
            _obj = obj;
            _move = _obj.GetComponent<IEnemyMove>();
            _attack = obj.GetComponent<IEnemyAttack>();
            _damageable = obj.GetComponent<BaseDamageableView>();
            _dropContainer = obj.GetComponent<DropContainerComponent>();
            _model = model.Clone();

            _healthBar = _barManager.Create(obj);

            _currentHp = _model.MaxHP;
            Listen();
        }

        /// <summary>
        /// Shark spawns skip the analytics event. The uids are handed out before ActionStart runs,
        /// so signals raised by the first action can already be matched to this enemy.
        /// </summary>
        public virtual void StartEnemy()
        {
            if (GetTruncateUid != "Shark")
            {
                _analytics.Event("fight.start");
            }

            _markerForSequence = 0;
            _isDie = false;
            _move.SetUid(GetUid);
            _attack?.SetUid(GetUid);
            _damageable.SetModel(_model);
            _enemyCreate.Fire(this);

            ActionStart();
        }

        private void Listen()
        {
            if (_attack != null)
            {
                _attack.Listen();
            }

            _actionDone.Listen(OnActionDone);
            _vehicleArrivedToPoint.Listen(OnVehicleMoved);
        }

        /// <summary>
        /// Empty hook for subclasses, called on every VehicleArrivedToPoint signal this manager
        /// receives.
        /// </summary>
        protected virtual void OnVehicleMoved(string name, int point)
        {
        }

        /// <summary>
        /// Both bounds are floats, so Unity's float Range applies, and it includes its maximum. The
        /// cast truncates the result. For example, Min 5 and Max 8 roll in [5, 9], which gives 5 to
        /// 8, and 9 only when the roll is exactly 9.
        /// </summary>
        protected int ScoreDamage() =>
            (int) UnityEngine.Random.Range(_model.MinDamage, _model.MaxDamage + 1);

        /// <summary>
        /// Every manager hears every action-done signal, so each one ignores signals for other
        /// uids.
        /// </summary>
        private void OnActionDone(string uid, TypeEndAction type)
        {
            if (uid != GetUid)
            {
                return;
            }

            // The -100 sentinel survives when no step has the current Id. In that case the method
            // returns without calling ActionStart and the machine stops. If several steps share an
            // Id, the last one wins.
            int currentStepIndex = -100;
            for (int i = 0; i < _sequence.Count; i++)
            {
                if (_sequence[i].Id == _markerForSequence)
                {
                    currentStepIndex = i;
                }
            }

            if (currentStepIndex < 0 || currentStepIndex >= _sequence.Count)
                return;

            // Example: with current step Step(0, 1, 2), Done moves to step 1 and Fail moves to
            // step 2. A type not listed here leaves the marker unchanged, so ActionStart repeats
            // the current step.
            switch (type)
            {
                case TypeEndAction.Done:
                    _markerForSequence = _sequence[currentStepIndex].TransitionWhenDone;
                    break;
                case TypeEndAction.Fail:
                    _markerForSequence = _sequence[currentStepIndex].TransitionWhenFail;
                    break;
                case TypeEndAction.AddAction:
                    _markerForSequence = _sequence[currentStepIndex].TransitionWhenAddAction;
                    break;
            }

            ActionStart();
        }

        /// <summary>
        /// Order matters here. The body is first turned into a pickup, then the destroy and
        /// experience signals fire, then EnemyFabric.Destroy is called with player=true, which
        /// counts the kill, removes the health bar, requests GameObject destruction and calls
        /// Clear. Unity defers that destruction to the end of the frame, so _attack is still usable
        /// for Unlisten afterwards.
        /// </summary>
        protected virtual void OnDie()
        {
            _isDie = true;
            _dropContainer.enabled = true;
            _obj.layer = LayerMask.NameToLayer("DropContainer");
            _obj.tag = "DropContainer";
            _enemyDestroy.Fire(this);

            _damageable.OnDie();
            _addExpirience.Fire(GetModel.Exp);
            _enemyFabric.Destroy(_obj.GetInstanceID());

            _attack?.Unlisten();
        }

        /// <summary>
        /// Called by EnemyFabric when it removes this enemy.
        /// </summary>
        public void Clear()
        {
            _damageable.OnPickup();
        }

        /// <summary>
        /// Negative damage heals, because it is subtracted. Zero or negative damage still refreshes
        /// the health bar but skips the hit reaction.
        /// </summary>
        public virtual void DoDamage(float damage)
        {
            D.Plain("[BaseEnemyManager] DoDamage").Blue.Log();
            if (GetTruncateUid != "Shark" && !_isAlreadyPlayerKickUs)
            {
                _isAlreadyPlayerKickUs = true;
                _analytics.Event("fight.counterattack");
            }

            _currentHp -= damage;

            if (_currentHp <= 0)
            {
                // Once _isDie is set, later lethal hits fall through to the health-bar update
                // instead of calling OnDie. Uids containing "ZombieCommando" call OnDie on every
                // lethal hit.
                if (!_isDie || GetTruncateUid.Contains("ZombieCommando"))
                {
                    D.Plain("[BaseEnemyManager] Enemy DIE!!!").Green.Log();
                    OnDie();
                    return;
                }
            }

            // Within 1% of full health, HP snaps to full and a DOTween call hides the bar 3 s
            // later. For example, with MaxHP 200 the threshold is 198, so HP 198.5 becomes 200.
            if (_currentHp >= _model.MaxHP * 0.99f)
            {
                _currentHp = _model.MaxHP;
                DOVirtual.DelayedCall(3f, () =>
                {
                    _healthBar.AvailableToShow = false;
                    _healthBar.Show(false);
                });
            }


            // HP can be negative here, so the value passed to the bar can be below 0.
            float hpPercentage = _currentHp / _model.MaxHP;
            _healthBar.SetNormalizedValue(hpPercentage);
            _healthBar.AvailableToShow = true;

            if (damage > 0)
            {
                _damageable.OnDamage();
            }
        }

        /// <summary>
        /// Components are null-checked, because _attack can be missing and these methods only act
        /// on whatever Initialize found.
        /// </summary>
        public void Pause()
        {
            if (_move != null)
            {
                _move.Pause();
            }

            if (_attack != null)
            {
                _attack.Pause();
            }
        }

        public void Resume()
        {
            if (_move != null)
            {
                _move.Resume();
            }

            if (_attack != null)
            {
                _attack.Resume();
            }
        }

        /// <summary>
        /// For subclasses. Like the start of OnDie, it enables the drop container and switches the
        /// layer. It also makes the capsule collider a trigger and disables the
        /// CharacterController. It does not change the tag, grant experience or call
        /// EnemyFabric.Destroy.
        /// </summary>
        protected void MakeDropContainer()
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
