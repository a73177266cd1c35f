/*
 * Fires the crab's Attack trigger when the player is within the model's AttackRange and at least
 * `delay` seconds have passed since the last attack. Initialize must be called before the first
 * Update.
 */
using DefaultNamespace.Survival.Ai.Enemy;
using Survival.Ai.Crab;
using UnityEngine;

namespace Survival.Ai.Behaviour.Components
{
    /// <summary>While enabled: the Attack animation every `delay` s when the player is within AttackRange.</summary>
    public class Attacker : MonoBehaviour
    {
        private CrabAnimatorManager _animator;
        private EnemyModel _model;
        private float _delay;
        private float _time;

        public void Initialize(CrabAnimatorManager animator, EnemyModel model, float delay)
        {
            _animator = animator;
            _model = model;
            _delay = delay;
        }

        private void Update()
        {
            // The timer keeps running while the player is out of range, so once `delay` has
            // passed, the attack comes on the first frame the player is in range.
            _time += Time.deltaTime;
            var player = GameObject.FindWithTag("Player").transform.position;
            if (_time >= _delay && Vector3.Distance(transform.position, player) <= _model.AttackRange)
            {
                _time = 0;
                _animator.Attack();
            }
        }
    }
}
