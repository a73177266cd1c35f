using DefaultNamespace.Survival.Ai.Enemy;
using Markers.Models;
using Markers.Signals;
using UnityEngine;
using Zenject;

namespace DamageSystem
{
    /// <summary>An enemy body's reactions: the damage animation, hiding when picked up, its map marker.</summary>
    public class DamageView : MonoBehaviour
    {
        [Inject] protected ListenMarker _listenMarker;
        [Inject] protected UnlistenMarker _unlistenMarker;

        protected EnemyModel _model;

        public void SetModel(EnemyModel model) => _model = model;

        public void OnDamage() => GetComponent<Animator>().SetTrigger("Damage");

        public void OnPickup() => gameObject.SetActive(false);

        /// <summary>Keeps the marker at the body plus the offset.</summary>
        protected void ScaleMarker(Marker marker, Vector3 offset)
        {
            if (marker != null)
            {
                marker.Position = transform.position + offset;
            }
        }

        protected virtual void LateUpdate()
        {
        }
    }
}
