/*
 * The enemy kinds; Program passes Crab and ZombieTutorial to EnemyFabric.Create to spawn one of
 * each.
 */
namespace DefaultNamespace.Survival.Ai.Enemy
{
    public enum TypeManager
    {
        Crab,
        ZombieTutorial,
        ZombieSwimmer,
        ZombieSwimmerOnRaft,
        ZombieCommando,
        ZombieCommandoOnRaft,
        ZombieSoldier,
        ZombieWalking,
        Shark
    }
}
