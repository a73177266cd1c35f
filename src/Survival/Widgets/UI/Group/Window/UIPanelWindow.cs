using System;
using System.Collections.Generic;
using Acme.Gui.Interfaces;

namespace Survival.Widgets.UI.Group.Window
{
    /// <summary>
    /// A window view that holds panels: each attached panel is parented under it, and detached when it is hidden.
    /// </summary>
    public class UIPanelWindow : UIWindow, IPanelContainer
    {
        private readonly List<IPanel> _attached = new List<IPanel>();

        public void Attach(IPanel panel)
        {
            panel.Attach(transform);
            _attached.Add(panel);
        }

        public override void Hide(Action onComplete)
        {
            foreach (var p in _attached)
            {
                p.Detach();
            }

            _attached.Clear();
            base.Hide(onComplete);
        }
    }
}
