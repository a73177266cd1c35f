// Stand-in for the maker's window framework: the base of every window, forwarding to its view.
using System;
using Acme.Gui.Interfaces;

namespace Acme.Gui.Abstractions
{
    public abstract class AbstractWindowManager
    {
        private readonly IWindowView _view;

        protected AbstractWindowManager(IWindowView view)
        {
            _view = view;
        }

        public virtual void Show() => _view.Show();

        public virtual void Hide(Action onComplete) => _view.Hide(onComplete);

        public abstract void Listen();

        public virtual void Unlisten() => _view.Unlisten();
    }
}
