/*
 * Enemy-side extension of DamageView that adds a map marker, timed HP-restore ticks and a
 * die-animation callback. RestoreHP sets a deadline, and LateUpdate then calls the callback once
 * per elapsed second with false, and with true on the tick that reaches the deadline, which ends
 * the restore. StartDieAnimation sets a trigger and starts a GameTimer; when EndGameTimer reports
 * that timer's id, the stored callback runs. Start subscribes to EndGameTimer and finds the
 * UIGameWorldRaycast, and OnDestroy unsubscribes.
 */
using System;
using DamageSystem;
using Markers.Models;
using Survival.Installers;
using Survival.Signals;
using Survival.Widgets.UI.Controll;
using Survival.Widgets.UI.Group;
using Survival.Widgets.UI.Group.Window;
using UnityEngine;
using Acme.Utils;
using Zenject;

namespace Survival.Ai.Enemy
{
    public class BaseDamageableView : DamageView
    {
        [Inject] protected GameTimer _gameTimer;

        [Inject] protected EndGameTimer _endGameTimer;

        /// <summary>
        /// Absolute Time.time deadline; 0 means no restore is running.
        /// </summary>
        protected float _timeForRestoreHP;

        protected Action<bool> _restoreHP;

        protected float _startTimeRestoreHP;
        protected Marker _markerForEnemy;
        protected int _idDie;
        
        private Action _dieAnimation;
        protected UIGameWorldRaycast _caster;

        /// <summary>
        /// Empty hook for subclasses. BaseEnemyManager.OnDie calls it.
        /// </summary>
        public virtual void OnDie()
        {
        }

        /// <summary>
        /// Creates the marker only once while it exists. Its id is model uid plus instance id, and
        /// tapping it sends this enemy to the raycaster found in Start.
        /// </summary>
        public virtual void CreateEnemyMarker(bool pulse)
        {
            if (_markerForEnemy == null)
            {
                _markerForEnemy = new Marker(
                    _model.Uid + gameObject.GetInstanceID(),
                    _model.Icon,
                    transform.position,
                    0.1f,
                    new Color(0.83137256f, 0.09411765f, 0.09411765f),
                    new Color(0.83137256f, 0.09411765f, 0.09411765f),
                    pulse, 0.66f, () =>
                    {
                        _caster.HitEnemy(this);
                    });
                _listenMarker.Fire(_markerForEnemy);
            }
        }
        
        /// <summary>
        /// Clearing the field lets CreateEnemyMarker build a new marker later.
        /// </summary>
        public void DestroyEnemyMarker()
        {
            if (_markerForEnemy != null)
            {
                _unlistenMarker.Fire(_markerForEnemy);
                _markerForEnemy = null;
            }
        }

        /// <summary>
        /// Example: a call with 5 at Time.time 10 sets the deadline to 15. Ticks near 11 to 14 pass
        /// false, and the tick at or after 15 passes true and stops. Each tick is measured from the
        /// frame of the previous one, so ticks can drift later by frame time.
        /// </summary>
        public void RestoreHP(float timeForRestoreToFull,  Action<bool> restore)
        {
            Debug.Log("RESTORE HP");
            _timeForRestoreHP = timeForRestoreToFull + Time.time;
            _startTimeRestoreHP = Time.time;
            _restoreHP = restore;
        }

        /// <summary>
        /// Ends ticking without the final true call.
        /// </summary>
        public void StopRestoreHP()
        {
            _timeForRestoreHP = 0;
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();
            
            ScaleMarker(_markerForEnemy, Vector3.up);
            
            if (_timeForRestoreHP > 0)
            {
                var deltaTime = Time.time - _startTimeRestoreHP;

                if (deltaTime >= 1f)
                {
                    _startTimeRestoreHP = Time.time;

                    if (_startTimeRestoreHP >= _timeForRestoreHP)
                    {
                        _timeForRestoreHP = 0;
                        _restoreHP.Invoke(true);
                    }
                    else
                    {
                        _restoreHP.Invoke(false);
                    }
                }
            }
        }

        /// <summary>
        /// The timer and callback start only when endAnimation is given. A new call replaces the
        /// pending timer id and callback.
        /// </summary>
        public void StartDieAnimation(string trigger, float delay, Action endAnimation = null)
        {
            var animator = GetComponent<Animator>();
            if (animator != null)
            {
                animator.SetTrigger(trigger);
            }
            
            if (endAnimation != null)
            {
                _idDie = _gameTimer.Start(delay, true, false);
                _dieAnimation = endAnimation;
            }
        }

        private void Start()
        {
            _endGameTimer.Listen(OnEndDieAnimation);
            
            _caster = FindObjectOfType<UIGameWorldRaycast>();
        }

        private void OnDestroy()
        {
            _endGameTimer.Unlisten(OnEndDieAnimation);
        }

        /// <summary>
        /// Only the timer started by StartDieAnimation triggers the callback. Ends of other timers
        /// are ignored.
        /// </summary>
        private void OnEndDieAnimation(int index)
        {
            if (index == _idDie)
            {
                _dieAnimation.Invoke();
            }
        }
    }
}
