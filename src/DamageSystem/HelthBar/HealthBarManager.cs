using System.Collections.Generic;
using DamageSystem.HealthBar;
using UnityEngine;

namespace DamageSystem.HelthBar
{
    /// <summary>One health bar per enemy object.</summary>
    public class HealthBarManager
    {
        private readonly Dictionary<GameObject, UIHealthBarPanel> _bars = new Dictionary<GameObject, UIHealthBarPanel>();

        /// <summary>The object's bar, made on the first call.</summary>
        public UIHealthBarPanel Create(GameObject obj)
        {
            if (!_bars.TryGetValue(obj, out var bar))
            {
                _bars[obj] = bar = new UIHealthBarPanel();
            }

            return bar;
        }

        public void Remove(GameObject obj) => _bars.Remove(obj);
    }
}
