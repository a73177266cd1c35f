// Stand-in for Zenject's small types: the [Inject] attribute, the lifecycle interfaces and the exception.
using System;

namespace Zenject
{
    public class InjectAttribute : Attribute
    {
    }

    public interface IInitializable
    {
        void Initialize();
    }

    public interface ITickable
    {
        void Tick();
    }

    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message)
        {
        }
    }
}
