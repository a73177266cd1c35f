/*
 * An enemy's attack component, which plays a trigger and calls back when the animation ends.
 */
using System;
using DefaultNamespace.Survival.Ai.Enemy.Interfaces;

namespace Survival.Ai.Enemy.Interfaces
{
    public interface IEnemyAttack : IEnemyAct
    {
        void SetUid(string uid);
        void Listen();
        void Unlisten();
        void StartAnimation(string trigger, Action endAnimation);
    }
}
