/*
 * Composes a window from a fixed list of panels. The constructor attaches each panel to the
 * container view. Listen and Unlisten fan out to every panel, and Unlisten then finishes through
 * the base window's Unlisten.
 */
using System.Collections.Generic;
using Acme.Gui.Abstractions;
using Acme.Gui.Interfaces;
using Zenject;

namespace Survival.Windows
{
    public abstract class PanelWindowManager<T> : AbstractWindowManager where T : IPanel
    {
        private readonly List<T> _panels;

        protected PanelWindowManager(IPanelContainer view, List<T> panels) : base(view)
        {
            _panels = panels;

            foreach (T p in _panels)
            {
                view.Attach(p);
            }
        }

        public override void Listen()
        {
            foreach (T p in _panels)
            {
                p.Listen();
            }
        }

        public override void Unlisten()
        {
            foreach (T p in _panels)
            {
                p.Unlisten();
            }
            
            base.Unlisten();
        }
    }
}
