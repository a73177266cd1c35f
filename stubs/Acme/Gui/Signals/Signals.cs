// Stand-in for the maker's window framework: the signals that open and close windows.
using System;
using Zenject;

namespace Acme.Gui.Signals
{
    /// Opens a window of TManager with the fired parameter (made by WindowsController.Window).
    public class OpenSignal<TManager, TParam>
    {
        private readonly Action<TParam> _open;

        internal OpenSignal(Action<TParam> open)
        {
            _open = open;
        }

        public void Fire(TParam param) => _open(param);
    }

    /// Closes the top window.
    public class OnBack : Signal<OnBack>
    {
    }
}
