using System;
using Survival.Controllers;
using Survival.Signals;
using UnityEngine;
using Zenject;

namespace Survival.Components
{
    /// <summary>Loot on a body: taking it (while enabled) gives one Uid item and raises OnDestroy.</summary>
    public class DropContainerComponent : MonoBehaviour
    {
        public DropContainerManager.Container.ContainerType Type;
        public string Uid;

        public event Action OnDestroy;

        [Inject] private AddItem _addItem;

        public void Take()
        {
            if (!enabled)
                return;

            _addItem.Fire(Uid, 1);
            enabled = false;
            OnDestroy?.Invoke();
        }
    }
}
