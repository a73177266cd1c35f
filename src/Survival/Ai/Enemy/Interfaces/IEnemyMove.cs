/*
 * An enemy's move component, which walks to a point at a given speed.
 */
using DefaultNamespace.Survival.Ai.Enemy.Interfaces;
using UnityEngine;

namespace Survival.Ai.Enemy.Interfaces
{
    public interface IEnemyMove : IEnemyAct
    {
        void SetUid(string uid);
        void MoveTo(Vector3 point, float speed);
    }
}
