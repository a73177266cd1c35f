// Stand-in for Zenject's SceneContext: runs the installers, injects the scene, initializes and ticks.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        private List<ITickable> _tickables = new List<ITickable>();

        public DiContainer Container { get; private set; }

        /// Installs, injects every behaviour already in the scene, then calls every IInitializable once.
        public void Run()
        {
            Container = new DiContainer();
            Container.BindInstance(this);
            foreach (var installer in Installers)
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
            foreach (var b in Engine.Scene.SelectMany(g => g._components).OfType<MonoBehaviour>().ToList()) Container.Inject(b);
            foreach (var i in Container.ResolveAll<IInitializable>().Distinct()) i.Initialize();
            _tickables = Container.ResolveAll<ITickable>().Distinct().ToList();
        }

        private void Update()
        {
            foreach (var t in _tickables) t.Tick();
        }
    }
}
