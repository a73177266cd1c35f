/*
 * Receives the point a body should head toward.
 */
using UnityEngine;

namespace Survival.Ai.Behaviour.Interfaces
{
    public interface INavigatorController
    {
        Vector3 Point { set; }
    }
}
