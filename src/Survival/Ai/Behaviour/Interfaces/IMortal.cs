using Survival.Ai.Crab;

namespace Survival.Ai.Behaviour.Interfaces
{
    public interface IMortal
    {
        void Initialize(CrabAnimatorManager animator, float maxHp);

        /// <summary>True once: on the hit that brings HP to 0.</summary>
        bool Damage(float damage);

        void Clear();
    }
}
