/*
 * A zombie manager that uses the plain walk-and-attack loop.
 */
using DefaultNamespace.Survival.Ai.Enemy.ZombieAI;

namespace DefaultNamespace.Survival.Ai.Enemy.ZombieSwimmerAI
{
    public class ManagerSwimmer : ManagerZombie
    {
    }
}
