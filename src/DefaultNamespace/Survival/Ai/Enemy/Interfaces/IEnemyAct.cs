/*
 * Pause and resume hooks shared by an enemy's move and attack components.
 */
namespace DefaultNamespace.Survival.Ai.Enemy.Interfaces
{
    public interface IEnemyAct
    {
        void Pause();
        void Resume();
    }
}
