/*
 * A mover that takes a controller and a speed, then a target point and a pause flag.
 */
using UnityEngine;

namespace Survival.Ai.Behaviour.Interfaces
{
    public interface IMover
    {
        void Initialize(IMoveController controller, float speed);
        bool Pause { set; }
        Vector3 Point { set; }
    }
}
