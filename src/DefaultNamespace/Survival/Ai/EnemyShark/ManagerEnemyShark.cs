/*
 * A shark driven by the plain zombie walk-and-attack loop.
 */
using DefaultNamespace.Survival.Ai.Enemy.ZombieAI;

namespace DefaultNamespace.Survival.Ai.EnemyShark
{
    public class ManagerEnemyShark : ManagerZombie
    {
    }
}
