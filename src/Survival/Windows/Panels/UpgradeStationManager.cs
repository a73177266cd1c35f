/*
 * Drives the station upgrade panel for StationManager's current station. Show reads the station's
 * zero-based Level entry, caches it, and displays the ingredients for Upgrades at that index.
 * OnUpgrade checks those ingredients against the player's container, removes them, raises Level,
 * resets ProcessCount and returns to the StationUpgradable panel. Attach must run before Listen,
 * which reads the cached station.
 */
using System.Linq;
using Acme.Gui.Controllers;
using Acme.Gui.Signals;
using Acme.Localization.Controllers;
using Containers.Controllers;
using Survival.Controllers;
using Survival.Interfaces;
using Survival.Models;
using Survival.Views.UIPanels;
using Things.Models;
using Zenject;

namespace Survival.Windows.Panels
{
    public class UpgradeStationManager : ICrafting
    {
        private readonly UIUpgradeStationPanel _view;
        private readonly StationManager _stationManager;
        private readonly Transitions _transitions;
        private readonly OnBack _onBack;
        
        private readonly LocalizationManager _localization;
        private readonly Items _items;
        private readonly StackContainer _container;

        private StationInstance _instance;

        private int _currentLevel;

        public UpgradeStationManager(UIUpgradeStationPanel view, Transitions transitions, OnBack onBack, LocalizationManager localization, Items items, StackContainer container, StationManager stationManager)
        {
            _view = view;
            _stationManager = stationManager;
            _transitions = transitions;
            _onBack = onBack;
            _localization = localization;
            _items = items;
            _container = container;
        }

        public string Uid => "UprgadeStation";

        public void Attach(UnityEngine.Transform parent)
        {
            _view.Attach(parent);
            _instance = _stationManager.Current;
        }

        public void Detach()
        {
            _view.Detach();
        }

        public void Listen()
        {
            _view.Listen(OnBack, OnUpgrade);
            
            Show();
        }

        public void Unlisten()
        {
            _view.Unlisten();
        }
        
        private void Show()
        {
            var title = _localization.Get(_instance.Name + ".Name");
            // First throws when Data has no Level entry, as it does in LevelUp.
            var level = (int)_instance.Data.First(d => d.Key.Equals("Level")).Value;
            _currentLevel = level;
            // The title names the level being reached, shown one-based, so a stored Level of 0
            // reads as level 2.
            var levelTitle = string.Format(_localization.Get("Crafting.Level"),  level + 2) ;
            var description = _localization.Get(_instance.Name + ".Description");
            var icon = _items.Get(_instance.Name).Icon;
            // Upgrades is indexed by the stored level, so level 0 uses the first entry.
            var ingredients = _instance.Upgrades[_currentLevel].Ingredients;
            
            var bonusTitle = _localization.Get("Station.Upgrade.Bonus") + " <color=#71D316FF>+0%</color>";
            
            _view.Show(title, levelTitle, description, icon, ingredients, _container, bonusTitle);
        }

        private void OnBack()
        {
            _onBack.Fire();
            _transitions.Craft.Fire("StationUpgradable");
        }

        private void OnUpgrade()
        {
            // All ingredients are confirmed before any is removed, so a shortfall consumes nothing
            // and only raises the alert.
            if (IsEnoughIngredients())
            {
                RemoveIngredients();
                LevelUp();
                // Returns to the crafting window on StationUpgradable, the Uid of
                // StationUpgradableManager.
                OnBack();
            }
            else
            {
                _transitions.Alert.Fire("NotEnoughProducts");
            }
        }

        private bool IsEnoughIngredients()
        {
            var value = true;
            // Reads the level cached by Show, so both this check and RemoveIngredients use the
            // same upgrade entry that was displayed.
            foreach (Ingredient ing in _instance.Upgrades[_currentLevel].Ingredients)
            {
                if (_container.Count(ing.Thing) < ing.Amount)
                {
                    value = false;
                    break;
                }
            }

            return value;
        }

        private void RemoveIngredients()
        {
            foreach (Ingredient ing in _instance.Upgrades[_currentLevel].Ingredients)
            {
                _container.Remove(ing.Thing, ing.Amount);
            }
        }

        private void LevelUp()
        {
            _instance.Data.First(d => d.Key.Equals("Level")).Value++;
            // ProcessCount restarts at 0, so the station panel's progress bar counts cooks toward
            // the new level.
            _instance.Data.First(d => d.Key.Equals("ProcessCount")).Value = 0;
        }

        /// <summary>
        /// Signals resolved once from WindowsController for the crafting window and the alert
        /// popup.
        /// </summary>
        public class Transitions
        {
            public readonly OpenSignal<CraftUpgradableManager, string> Craft;
            public readonly OpenSignal<AlertPopupManager, string> Alert;

            public Transitions(WindowsController window)
            {
                Craft = window.Window<CraftUpgradableManager, string>();
                Alert = window.Window<AlertPopupManager, string>();
            }
        }
    }
}
