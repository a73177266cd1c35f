/*
 * Receives whether the body is currently moving.
 */
namespace Survival.Ai.Behaviour.Interfaces
{
    public interface IMoveController
    {
        bool InMove { set; }
    }
}
