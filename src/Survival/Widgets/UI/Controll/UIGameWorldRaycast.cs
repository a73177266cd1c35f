using DefaultNamespace.Survival.Ai.Enemy;
using Survival.Ai.Enemy;
using UnityEngine;
using Zenject;

namespace Survival.Widgets.UI.Controll
{
    /// <summary>The player's hit: the struck enemy's manager takes the hit's damage.</summary>
    public class UIGameWorldRaycast : MonoBehaviour
    {
        [SerializeField] private float _damage;

        [Inject] private EnemyFabric _enemyFabric;

        public void HitEnemy(BaseDamageableView view)
        {
            _enemyFabric.GetManager(view.gameObject.GetInstanceID())?.DoDamage(_damage);
        }
    }
}
