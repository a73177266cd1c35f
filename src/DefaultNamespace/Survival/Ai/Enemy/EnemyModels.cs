/*
 * ScriptableObject holding the EnemyModel list that EnemyFabric looks up by uid.
 */
using System.Collections.Generic;
using System.Linq;
using Survival.Models;
using UnityEngine;
using UnityEngine.Serialization;

namespace DefaultNamespace.Survival.Ai.Enemy
{
    [CreateAssetMenu(menuName = "Enemy/EnemyDescriptions", fileName = "EnemyDescriptions")]
    public class EnemyModels : DownloadableScriptableObject
    {
        [FormerlySerializedAs("_enemies")] [SerializeField]
        private List<EnemyModel> _enemies;

        /// <summary>
        /// SingleOrDefault returns null when no entry matches and throws InvalidOperationException
        /// when two entries share a uid.
        /// </summary>
        public EnemyModel Get(string uid)
        {
            return _enemies.SingleOrDefault(f => f.Uid == uid);
        }

        public override void Clear()
        {
            _enemies.Clear();
        }
    }
}
