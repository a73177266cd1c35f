/*
 * A zombie manager for a raft rider; it waits for the raft before walking.
 */
using DefaultNamespace.Survival.Ai.Enemy.ZombieAI;

namespace DefaultNamespace.Survival.Ai.Enemy.ZombieCommandoOnRaft
{
    public class ManagerCommandoOnRaft : ManagerZombie
    {
        public ManagerCommandoOnRaft() : base(true)
        {
        }
    }
}
