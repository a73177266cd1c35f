using System;
using Survival.Widgets.UI.Group;

namespace Survival.Views
{
    /// <summary>
    /// The one view of every popup: a text, an OK (confirm) button and a close button.
    /// </summary>
    public class UIPopupView : UIWindow
    {
        public string Text { get; private set; }

        private Action _onOk, _onClose;

        public void SetText(string text) => Text = text;

        public void Listen(Action onOk, Action onClose)
        {
            _onOk = onOk;
            _onClose = onClose;
        }

        public override void Unlisten()
        {
            _onOk = _onClose = null;
        }

        public void OnOkClick() => _onOk?.Invoke();
        public void OnCloseClick() => _onClose?.Invoke();
    }
}
