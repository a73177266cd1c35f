using System;
using Acme.Gui.Signals;
using Acme.Localization.Controllers;
using Survival.Views;

namespace Survival.Windows
{
    /// <summary>
    /// Warns that the inventory lacks room: confirm runs the actions then closes, close runs nothing.
    /// </summary>
    public class NotEnoughSpacePopupManager : PopupManager<Action[]>
    {
        public NotEnoughSpacePopupManager(UIPopupView view, OnBack onBack, LocalizationManager localization)
            : base(view, onBack, localization)
        {
        }

        protected override string Text()
        {
            return Localization.Get("NotEnoughSpace");
        }

        protected override void OnConfirm()
        {
            foreach (Action action in Parameter)
            {
                action();
            }

            Close();
        }
    }
}
