/*
 * Attack component that drives an Animator through triggers. Pause sets the animator speed to 0
 * and Resume sets it back to 1, both with guards that make repeat calls do nothing. Stop blocks
 * new animations, end callbacks and sounds, and nothing in this class clears it. Subclasses
 * override MeleeAttack and call EndAnimation to report the end of the animation, which runs the
 * callback stored by the last StartAnimation.
 */
using System;
using Survival.Ai.Enemy.Interfaces;
using DefaultNamespace.Survival.Ai.Enemy.Interfaces;
using Survival.Signals;
using UnityEngine;
using Zenject;

namespace DefaultNamespace.Survival.Ai.Enemy
{
    public class UniversalAttack : MonoBehaviour, IEnemyAttack, IEnemyAct
    {
        /// <summary>
        /// Holds only one pending callback, so each StartAnimation replaces the previous one.
        /// </summary>
        private Action _endAnimation;
        private Animator _animator;
        private AudioSource _audio;
        private string _uid;
        
        protected bool _isPause;
        protected bool _isStop;

        #region Universal interface

        public void Listen()
        {
            
        }

        public void Unlisten()
        {
            
        }
        
        public void Stop()
        {
            _isStop = true;
        }

        #endregion

        #region InterfaceIEnemyAct realization
        public void Pause()
        {
            if (_isPause)
                return;
            
            var animator = GetAnimator();
            if (animator != null)
            {
                animator.speed = 0;
            }

            _isPause = true;
        }

        public void Resume()
        {
            if (!_isPause)
                return;
            
            var animator = GetAnimator();
            if (animator != null)
            {
                animator.speed = 1f;
            }

            _isPause = false;
        }
        #endregion

        public virtual void MeleeAttack(params string[] parameters)
        {
        }

        public void SetUid(string uid)
        {
            _uid = uid;
        }

        /// <summary>
        /// The callback is stored even when no Animator exists. Only a call to EndAnimation can run
        /// it.
        /// </summary>
        public void StartAnimation(string trigger, Action endAnimation = null)
        {
            if (_isStop)
                return;
            
            _endAnimation = endAnimation;

            var animator = GetAnimator();
            if (animator != null)
            {
                animator.SetTrigger(trigger);
            }
        }

        /// <summary>
        /// Not called in this class. The callback is not cleared after it runs, so calling this
        /// again runs it again.
        /// </summary>
        protected void EndAnimation()
        {
            if (_endAnimation != null && !_isStop)
            {
                _endAnimation();
            }
        }

        public void StartAnimation(int index, Action endAnimation = null)
        {
        }

        /// <summary>
        /// Fetches the Animator once and caches it. The this != null check uses Unity's overloaded
        /// equality, which is false for a destroyed component, so GetComponent is skipped in that
        /// case.
        /// </summary>
        protected Animator GetAnimator()
        {
            if (_animator == null && this != null && gameObject != null)
            {
                _animator = GetComponent<Animator>();
            }

            return _animator;
        }

        /// <summary>
        /// Silent while paused or stopped. The AudioSource is looked up on the first sound and
        /// cached.
        /// </summary>
        protected void PlaySound(AudioClip clip)
        {
            if (_isPause || _isStop)
                return;
            
            if (_audio == null)
            {
                _audio = GetComponent<AudioSource>();
            }

            _audio.PlayOneShot(clip);
        }
    }
}
