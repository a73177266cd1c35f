using DefaultNamespace.Survival.Ai.Enemy;
using Survival.Ai.Enemy.Interfaces;
using Zenject;

namespace Survival.Signals
{
    /// <summary>An enemy's action ended (enemy uid, how).</summary>
    public class EnemyActionDone : Signal<string, TypeEndAction, EnemyActionDone> { }

    public class EnemyCreate : Signal<IEnemyManager, EnemyCreate> { }

    public class EnemyDestroy : Signal<IEnemyManager, EnemyDestroy> { }

    /// <summary>A vehicle (name) reached a point (index).</summary>
    public class VehicleArrivedToPoint : Signal<string, int, VehicleArrivedToPoint> { }

    public class AddExpirience : Signal<int, AddExpirience> { }
}
