/*
 * Wraps the crab's Animator, setting the Move and Alarm bools, firing the Attack and Die triggers,
 * and freezing playback.
 */
using UnityEngine;

namespace Survival.Ai.Crab
{
    /// <summary>The crab's animator parameters.</summary>
    public class CrabAnimatorManager
    {
        private readonly Animator _animator;

        public CrabAnimatorManager(GameObject crab)
        {
            _animator = crab.GetComponent<Animator>();
        }

        public bool Pause
        {
            // Pausing sets the animator speed to 0, and unpausing sets it to 1.
            set => _animator.speed = value ? 0 : 1;
        }

        public bool Move
        {
            set => _animator.SetBool("Move", value);
        }

        public bool Alarm
        {
            set => _animator.SetBool("Alarm", value);
        }

        public void Attack() => _animator.SetTrigger("Attack");

        public void Die() => _animator.SetTrigger("Die");
    }
}
