/*
 * Hands out one value holder per name, created on the first request, so every class that asks for
 * the same name shares one Value.
 */
using System.Collections.Generic;
using Observer.Interfaces;

namespace Observer
{
    /// <summary>Named values: the same name gives the same observer.</summary>
    public class ObserverManager
    {
        private readonly Dictionary<string, object> _observers = new Dictionary<string, object>();

        public IObserver<T> GetObserver<T>(string name)
        {
            if (!_observers.TryGetValue(name, out var observer))
            {
                _observers[name] = observer = new Entry<T>();
            }

            // Asking for an existing name with a different T fails at this cast with an
            // InvalidCastException.
            return (IObserver<T>)observer;
        }

        private class Entry<T> : IObserver<T>
        {
            public T Value { get; set; }
        }
    }
}
