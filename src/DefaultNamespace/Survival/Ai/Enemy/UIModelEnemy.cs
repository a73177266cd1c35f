/*
 * ScriptableObject mapping an enemy uid to the prefab that EnemyFabric.Create instantiates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

namespace DefaultNamespace.Survival.Ai.Enemy
{
    [CreateAssetMenu(menuName = "Enemy/UI", fileName = "UI")]
    public class UIModelEnemy : ScriptableObject
    {
        [SerializeField] 
        private List<UIModelsPrefab> EnemyPrefabs;

        [System.Serializable]
        private class UIModelsPrefab
        {
            public string Uid;
            public GameObject Prefab;
        }

        /// <summary>
        /// Single throws on zero matches and on duplicate matches. Both cases are logged and fall
        /// back to the first prefab, so a different enemy spawns. An empty list makes
        /// EnemyPrefabs[0] throw from inside the catch block.
        /// </summary>
        public GameObject Get(string uid)
        {
            try
            {
                return EnemyPrefabs.Single(x => x.Uid.Equals(uid)).Prefab;
            }
            catch (Exception e)
            {
                D.Plain("Добавьте префаб врага " + uid + " в файл Settings/AI/UI");
                Debug.LogError(e.Message);
                return EnemyPrefabs[0].Prefab;
            }
        }
    }
}
