/*
 * Collects the DropContainerComponent from each object passed in. If an object has none, Unity's
 * GetComponent returns null and null is added.
 */
using System.Collections.Generic;
using Survival.Components;
using UnityEngine;

namespace Survival.Controllers
{
    /// <summary>Keeps the loot containers made for enemy bodies.</summary>
    public class DropContainerManager
    {
        public readonly List<DropContainerComponent> Containers = new List<DropContainerComponent>();

        public void CreateContainer(GameObject obj) => Containers.Add(obj.GetComponent<DropContainerComponent>());

        public static class Container
        {
            public enum ContainerType
            {
                Enemy
            }
        }
    }
}
