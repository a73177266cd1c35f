/*
 * Base for one-parameter popups on a shared popup view. The window framework hands in the
 * parameter, then Show puts the subclass's Text into the view and shows it, and Listen binds the
 * view's confirm and close actions. Confirm closes unless a subclass overrides it, and closing
 * fires OnBack instead of hiding the view directly.
 */
using Acme.Gui.Abstractions;
using Acme.Gui.Interfaces;
using Acme.Gui.Signals;
using Acme.Localization.Controllers;
using Survival.Views;

namespace Survival.Windows
{
    /// <summary>
    /// Base of the popups over the shared popup view: shows the text of the parameter;
    /// OK confirms (closes unless overridden), close closes.
    /// </summary>
    public abstract class PopupManager<T> : AbstractWindowManager, IWindowParameter<T>
    {
        private readonly UIPopupView _view;
        private readonly OnBack _onBack;
        protected readonly LocalizationManager Localization;
        protected T Parameter;

        protected PopupManager(UIPopupView view, OnBack onBack, LocalizationManager localization) : base(view)
        {
            _view = view;
            _onBack = onBack;
            Localization = localization;
        }

        public void SetParameter(T value)
        {
            Parameter = value;
        }

        protected abstract string Text();

        public override void Show()
        {
            // Text reads Parameter, so the parameter must be set first; WindowsController.Window
            // calls SetParameter before Show for that reason.
            _view.SetText(Text());
            base.Show();
        }

        public override void Listen()
        {
            _view.Listen(OnConfirm, Close);
        }

        protected virtual void OnConfirm()
        {
            Close();
        }

        protected void Close()
        {
            _onBack.Fire();
        }
    }
}
