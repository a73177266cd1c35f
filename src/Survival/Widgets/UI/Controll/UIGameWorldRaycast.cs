using DefaultNamespace.Survival.Ai.Enemy;
using Survival.Ai.Enemy;
using UnityEngine;
using Zenject;

namespace Survival.Widgets.UI.Controll
{
    /// <summary>The player's hit: the struck enemy's manager takes the hit's damage. Like the raycast's enemy
    /// layer mask, only objects on the "Enemy" layer are hit: a dead body is looted, not hit.</summary>
    public class UIGameWorldRaycast : MonoBehaviour
    {
        [SerializeField] private float _damage;

        [Inject] private EnemyFabric _enemyFabric;

        public void HitEnemy(BaseDamageableView view)
        {
            if (view.gameObject.layer == LayerMask.NameToLayer("Enemy"))
            {
                _enemyFabric.GetManager(view.gameObject.GetInstanceID())?.DoDamage(_damage);
            }
        }
    }
}
