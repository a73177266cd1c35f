using Acme.Gui.Signals;
using Acme.Localization.Controllers;
using Survival.Views;

namespace Survival.Windows
{
    /// <summary>
    /// Shows the localized text of a key; OK closes.
    /// </summary>
    public class AlertPopupManager : PopupManager<string>
    {
        public AlertPopupManager(UIPopupView view, OnBack onBack, LocalizationManager localization)
            : base(view, onBack, localization)
        {
        }

        protected override string Text()
        {
            return Localization.Get(Parameter);
        }
    }
}
