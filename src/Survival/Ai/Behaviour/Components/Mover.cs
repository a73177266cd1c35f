/*
 * Each frame, moves the body toward its target and reports to the controller whether it is still
 * moving.
 */
using Survival.Ai.Behaviour.Interfaces;
using UnityEngine;

namespace Survival.Ai.Behaviour.Components
{
    /// <summary>Steps toward Point at its speed unless paused, telling the controller whether it moves.</summary>
    public class Mover : MonoBehaviour, IMover
    {
        private IMoveController _controller;
        private float _speed;
        private Vector3 _point;

        public bool Pause { get; set; }

        public Vector3 Point
        {
            set => _point = value;
        }

        public void Initialize(IMoveController controller, float speed)
        {
            _controller = controller;
            _speed = speed;
            // The target starts at the current position, so the body stands still until Point is
            // set.
            _point = transform.position;
        }

        private void Update()
        {
            if (Pause)
                return;

            transform.position = Vector3.MoveTowards(transform.position, _point, _speed * Time.deltaTime);
            // This is false once the body is within 0.01 of the point; while paused, the value is
            // not updated.
            _controller.InMove = Vector3.Distance(transform.position, _point) > 0.01f;
        }
    }
}
