// Stand-in for Zenject's DiContainer: bindings, constructor, field and prefab injection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    public class DiContainer
    {
        private readonly List<(Type Contract, Binder Binder)> _bindings = new List<(Type, Binder)>();

        public DiContainer()
        {
            BindInstance(this);
        }

        public Binder Bind<T>() => Add(typeof(T));

        /// Binds T and all its interfaces to the same instance.
        public Binder BindInterfacesAndSelfTo<T>() => Add(typeof(T), typeof(T).GetInterfaces());

        public Binder BindInstance<T>(T instance) => Bind<T>().FromInstance(instance);

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public List<T> ResolveAll<T>() => All(typeof(T)).Cast<T>().ToList();

        /// A new object each time: constructor injection, then field injection.
        public T Instantiate<T>()
        {
            var o = Construct(typeof(T));
            Inject(o);
            return (T)o;
        }

        /// Sets the [Inject] fields of the object's class and all its bases.
        public void Inject(object target)
        {
            // Only [Inject] fields are set; Zenject also fills [Inject] properties and calls
            // [Inject] methods.
            foreach (var f in Engine.AllFields(target.GetType()).Where(f => f.IsDefined(typeof(InjectAttribute))))
            {
                f.SetValue(target, Resolve(f.FieldType));
            }
        }

        public GameObject InstantiatePrefab(GameObject prefab) => Object.Instantiate(prefab, Inject);

        private Binder Add(Type type, params Type[] interfaces)
        {
            var binder = new Binder(this, type);
            foreach (var contract in interfaces.Prepend(type)) _bindings.Add((contract, binder));
            return binder;
        }

        private List<object> All(Type type) => _bindings.Where(b => b.Contract == type).Select(b => b.Binder.Get()).ToList();

        /// A List<T> nobody bound gets every binding of T; an unbound type throws.
        private object Resolve(Type type)
        {
            var found = _bindings.Where(b => b.Contract == type).ToList();
            if (found.Count == 0 && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var items = (IList)Activator.CreateInstance(type);
                All(type.GetGenericArguments()[0]).ForEach(o => items.Add(o));
                return items;
            }
            if (found.Count != 1) throw new ZenjectException($"{found.Count} bindings match {type.FullName}, expected one");
            return found[0].Binder.Get();
        }

        internal object Construct(Type type)
        {
            // The public constructor with the most parameters is always chosen, and an [Inject]
            // mark is not looked at; Zenject picks a constructor marked [Inject] when there are
            // several.
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var args = ctor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            return ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    /// One binding; it may serve several contract types.
    public class Binder
    {
        private readonly DiContainer _container;
        private Type _type;
        private bool _single, _newGameObject;
        private object _instance;

        internal Binder(DiContainer container, Type type)
        {
            _container = container;
            _type = type;
        }

        public Binder To<TImpl>()
        {
            _type = typeof(TImpl);
            return this;
        }

        public Binder AsSingle()
        {
            _single = true;
            return this;
        }

        public Binder FromInstance(object instance)
        {
            _instance = instance;
            return this;
        }

        /// The component on a new inactive GameObject named like the type, injected (views start hidden).
        public Binder FromNewComponentOnNewGameObject()
        {
            _newGameObject = true;
            return this;
        }

        internal object Get()
        {
            if (_instance != null) return _instance;
            GameObject go = null;
            if (_newGameObject) (go = new GameObject(_type.Name)).SetActive(false);
            var o = go?.AddComponent(_type) ?? _container.Construct(_type);
            if (_single) _instance = o;
            _container.Inject(o);
            return o;
        }
    }
}
