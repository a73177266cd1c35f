/*
 * Wanders around where the body stood at Initialize, choosing a new target only after reaching the
 * current one.
 */
using Survival.Ai.Behaviour.Interfaces;
using UnityEngine;

namespace Survival.Ai.Behaviour.Components
{
    /// <summary>Wandering: a new random point near the start whenever the last one is reached.</summary>
    public class WalkerRandom : MonoBehaviour
    {
        private const float Radius = 3f;

        private INavigatorController _navigator;
        private Vector3 _start;
        private Vector3 _point;

        public void Initialize(INavigatorController navigator)
        {
            _navigator = navigator;
            _start = _point = transform.position;
        }

        private void Update()
        {
            if (Vector3.Distance(transform.position, _point) > 0.01f)
                return;

            // x and z are each within ±3 of the start and y is kept. On the first Update the body
            // is already at _point, so a target is chosen at once.
            _point = _start + new Vector3(Random.Range(-Radius, Radius), 0, Random.Range(-Radius, Radius));
            _navigator.Point = _point;
        }
    }
}
