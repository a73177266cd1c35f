/*
 * One enemy as seen by the game: its uid, model and object, set up through Initialize and then
 * started, damaged, paused or cleared.
 */
using DefaultNamespace.Survival.Ai.Enemy;
using UnityEngine;

namespace Survival.Ai.Enemy.Interfaces
{
    public interface IEnemyManager
    {
        string GetUid { get; }
        string GetTruncateUid { get; }
        EnemyModel GetModel { get; }
        GameObject GetObject { get; }
        void Initialize(GameObject obj, EnemyModel model);
        void StartEnemy();
        void DoDamage(float damage);
        void Pause();
        void Resume();
        void Clear();
    }
}
