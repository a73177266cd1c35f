/*
 * Moves an enemy body toward its target every frame and fires EnemyActionDone, tagged with the uid
 * from SetUid, when the body arrives. Pause and Resume only gate Update, so a paused move keeps
 * its target and carries on after Resume.
 */
using Survival.Ai.Enemy.Interfaces;
using Survival.Signals;
using UnityEngine;
using Zenject;

namespace DefaultNamespace.Survival.Ai.Enemy
{
    /// <summary>
    /// Walks straight to the point unless paused; on arrival fires EnemyActionDone(uid, Done) once.
    /// </summary>
    public class UniversalMove : MonoBehaviour, IEnemyMove
    {
        [Inject] private EnemyActionDone _actionDone;

        private string _uid;
        private Vector3 _point;
        private float _speed;
        private bool _isMoving;
        private bool _isPause;

        public void SetUid(string uid) => _uid = uid;

        public void MoveTo(Vector3 point, float speed)
        {
            _point = point;
            _speed = speed;
            _isMoving = true;
        }

        public void Pause() => _isPause = true;

        public void Resume() => _isPause = false;

        private void Update()
        {
            if (_isPause || !_isMoving)
                return;

            transform.position = Vector3.MoveTowards(transform.position, _point, _speed * Time.deltaTime);
            // Within 0.01 counts as arrival. _isMoving is cleared before the signal fires, so Done
            // is sent once per MoveTo.
            if (Vector3.Distance(transform.position, _point) < 0.01f)
            {
                _isMoving = false;
                _actionDone.Fire(_uid, TypeEndAction.Done);
            }
        }
    }
}
