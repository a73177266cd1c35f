/*
 * A zombie manager for a raft rider; it waits for the raft before walking.
 */
using DefaultNamespace.Survival.Ai.Enemy.ZombieAI;

namespace DefaultNamespace.Survival.Ai.Enemy.ZombieSwimmerOnRaft
{
    public class ManagerSwimmerOnRaft : ManagerZombie
    {
        public ManagerSwimmerOnRaft() : base(true)
        {
        }
    }
}
