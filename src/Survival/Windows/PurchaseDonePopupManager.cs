/*
 * Fills the shared popup with the localized PurchaseDone text and every reward of the bought
 * Goods; confirm and close behave as in the base popup.
 */
using System.Linq;
using Acme.Gui.Signals;
using Acme.Localization.Controllers;
using Acme.Market;
using Survival.Views;

namespace Survival.Windows
{
    /// <summary>
    /// Shows what the bought goods gave, e.g. "Purchase done! nuclear_coins x100".
    /// </summary>
    public class PurchaseDonePopupManager : PopupManager<Goods>
    {
        public PurchaseDonePopupManager(UIPopupView view, OnBack onBack, LocalizationManager localization)
            : base(view, onBack, localization)
        {
        }

        protected override string Text()
        {
            // With an empty Reward list, only the localized text and a trailing space remain.
            return Localization.Get("PurchaseDone") + " "
                + string.Join(", ", Parameter.Reward.Select(r => r.Product.Uid + " x" + r.Amount));
        }
    }
}
