/*
 * Serializable stats for one enemy type, stored in EnemyModels. Clone gives each spawned manager
 * its own copy, so changes to one instance do not touch the shared asset entry. Every field is a
 * value type or a string, so this copy fully detaches the instance.
 */
namespace DefaultNamespace.Survival.Ai.Enemy
{
    [System.Serializable]
    public class EnemyModel
    {
        public string Uid;

        public string Icon;
        public int Level;

        public float MovementSpeed;
        public float MaxHP;
        public float MinDamage;
        public float MaxDamage;
        public float Armor;
        public float AttackSpeed;
        public float AttackRange;

        public int Exp;

        public string ContainerId;

        public EnemyModel Clone()
        {
            var model = new EnemyModel()
            {
                Uid = Uid,
                Icon = Icon,
                Level = Level,
                MovementSpeed = MovementSpeed,
                MaxHP = MaxHP,
                MinDamage = MinDamage,
                MaxDamage = MaxDamage,
                Armor = Armor,
                AttackSpeed = AttackSpeed,
                AttackRange = AttackRange,
                Exp = Exp,
                ContainerId = ContainerId
            };
            return model;
        }
    }
}
