// Stand-in for Zenject's MonoInstaller: a behaviour that adds bindings to the scene's container.
using UnityEngine;

namespace Zenject
{
    public abstract class MonoInstaller : MonoBehaviour
    {
        public DiContainer Container { get; internal set; }

        public abstract void InstallBindings();
    }
}
