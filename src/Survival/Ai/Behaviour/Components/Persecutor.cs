/*
 * Each frame, points the navigator at the spot `distance` short of the player along the line from
 * the player.
 */
using Survival.Ai.Behaviour.Interfaces;
using UnityEngine;

namespace Survival.Ai.Behaviour.Components
{
    /// <summary>Chase: points the navigator at the player, stopping `distance` short.</summary>
    public class Persecutor : MonoBehaviour
    {
        private INavigatorController _navigator;
        private float _distance;

        public void Initialize(INavigatorController navigator, float distance)
        {
            _navigator = navigator;
            _distance = distance;
        }

        private void Update()
        {
            var player = GameObject.FindWithTag("Player").transform.position;
            var away = transform.position - player;
            // With the player at the origin, the body at (10,0,0) and a distance of 2, the point
            // is (2,0,0). Within 2, the body's own position is sent, so it stops.
            _navigator.Point = away.magnitude > _distance ? player + away.normalized * _distance : transform.position;
        }
    }
}
