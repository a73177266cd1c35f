// Stand-in for the maker's window framework: opens windows anew through the container and stacks them.
using System.Collections.Generic;
using Acme.Gui.Abstractions;
using Acme.Gui.Interfaces;
using Acme.Gui.Signals;
using Zenject;

namespace Acme.Gui.Controllers
{
    public class WindowsController
    {
        private readonly DiContainer _container;
        private readonly List<AbstractWindowManager> _windows = new();

        public WindowsController(DiContainer container, OnBack onBack)
        {
            _container = container;
            onBack.Listen(Back);
        }

        /// The top window, null when none is open.
        public AbstractWindowManager Current => _windows.Count == 0 ? null : _windows[^1];

        public OpenSignal<TManager, TParam> Window<TManager, TParam>()
            where TManager : AbstractWindowManager, IWindowParameter<TParam>
        {
            return new OpenSignal<TManager, TParam>(param =>
            {
                var window = _container.Instantiate<TManager>();
                window.SetParameter(param);
                Push(window);
            });
        }

        public void Open<TManager>() where TManager : AbstractWindowManager
        {
            Push(_container.Instantiate<TManager>());
        }

        private void Push(AbstractWindowManager window)
        {
            window.Show();
            window.Listen();
            _windows.Add(window);
        }

        private void Back()
        {
            var window = Current;
            window.Unlisten();
            window.Hide(null);
            _windows.Remove(window);
        }
    }
}
