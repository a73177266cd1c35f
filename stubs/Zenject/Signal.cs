// Stand-in for Zenject's old signal API: a signal is a class of its own that keeps its listeners.
using System;
using System.Collections.Generic;

namespace Zenject
{
    public abstract class SignalBase<THandler> where THandler : Delegate
    {
        private readonly List<THandler> _handlers = new List<THandler>();

        public void Listen(THandler handler)
        {
            _handlers.Add(handler);
        }

        public void Unlisten(THandler handler)
        {
            if (!_handlers.Remove(handler))
            {
                throw new ZenjectException("Tried to remove a handler that is not listening on " + GetType().Name);
            }
        }

        protected IEnumerable<THandler> Handlers => _handlers.ToArray();
    }

    public abstract class Signal<TDerived> : SignalBase<Action>
    {
        public void Fire()
        {
            foreach (var handler in Handlers) handler();
        }
    }

    public abstract class Signal<T1, TDerived> : SignalBase<Action<T1>>
    {
        public void Fire(T1 p1)
        {
            foreach (var handler in Handlers) handler(p1);
        }
    }

    public abstract class Signal<T1, T2, TDerived> : SignalBase<Action<T1, T2>>
    {
        public void Fire(T1 p1, T2 p2)
        {
            foreach (var handler in Handlers) handler(p1, p2);
        }
    }
}
