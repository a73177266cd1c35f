/*
 * Tracks a crab's hit points and fires its Die trigger on the killing hit; Clear hides the body.
 */
using Survival.Ai.Behaviour.Interfaces;
using Survival.Ai.Crab;
using UnityEngine;

namespace Survival.Ai.Behaviour.Components
{
    /// <summary>HP; the hit that empties it plays Die and reports death, once.</summary>
    public class Mortal : MonoBehaviour, IMortal
    {
        private CrabAnimatorManager _animator;
        private float _hp;

        public void Initialize(CrabAnimatorManager animator, float maxHp)
        {
            _animator = animator;
            _hp = maxHp;
        }

        public bool Damage(float damage)
        {
            // After death, further hits return false. For example, with 30 HP, two hits of 20
            // return false and then true.
            if (_hp <= 0)
                return false;

            _hp -= damage;
            if (_hp > 0)
                return false;

            _animator.Die();
            return true;
        }

        public void Clear() => gameObject.SetActive(false);
    }
}
