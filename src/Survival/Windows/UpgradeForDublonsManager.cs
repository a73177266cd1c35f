using System.Linq;
using Acme.Gui.Controllers;
using Acme.Gui.Signals;
using Acme.Localization.Controllers;
using Dublons.Signals;
using Survival.Controllers;
using Survival.Views;

namespace Survival.Windows
{
    /// <summary>
    /// Offers the current station's upgrade for dublons; once paid, levels the station up as
    /// UpgradeStationManager does and reopens the station window.
    /// </summary>
    public class UpgradeForDublonsManager : PopupManager<int>
    {
        private readonly DublonSignals _dublons;
        private readonly StationManager _stations;
        private readonly OpenSignal<CraftUpgradableManager, string> _craft;

        public UpgradeForDublonsManager(UIPopupView view, OnBack onBack, LocalizationManager localization,
            DublonSignals dublons, StationManager stations, WindowsController windows)
            : base(view, onBack, localization)
        {
            _dublons = dublons;
            _stations = stations;
            _craft = windows.Window<CraftUpgradableManager, string>();
        }

        protected override string Text()
        {
            return Localization.Get("UpgradeForDublons", Parameter);
        }

        // The wallet calls back only when the balance covers the price.
        protected override void OnConfirm()
        {
            _dublons.DublonSubtract.Fire(Parameter, OnPaid);
        }

        private void OnPaid()
        {
            var data = _stations.Current.Data;
            data.First(d => d.Key.Equals("Level")).Value++;
            data.First(d => d.Key.Equals("ProcessCount")).Value = 0;

            // Closes this popup and the station window under it, then reopens the station, whose
            // Listen reloads the new level.
            Close();
            Close();
            _craft.Fire("StationUpgradable");
        }
    }
}
