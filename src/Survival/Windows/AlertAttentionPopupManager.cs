using Acme.Gui.Signals;
using Acme.Localization.Controllers;
using Survival.Views;

namespace Survival.Windows
{
    /// <summary>
    /// The attention alert (opened from the pause window): an alert of its own window type.
    /// </summary>
    public class AlertAttentionPopupManager : AlertPopupManager
    {
        public AlertAttentionPopupManager(UIPopupView view, OnBack onBack, LocalizationManager localization)
            : base(view, onBack, localization)
        {
        }
    }
}
