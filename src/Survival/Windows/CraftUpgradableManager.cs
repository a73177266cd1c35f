/*
 * Builds the station window's panel list when its parameter is set, then attaches each listed
 * panel to the craft window view. For any uid but "Recipes", the station recipe list is bound to
 * the current station and listed ahead of the matching panel. Listen and Unlisten then forward to
 * exactly those listed panels.
 */
using System.Collections.Generic;
using System.Linq;
using Acme.Gui.Abstractions;
using Acme.Gui.Interfaces;
using Survival.Controllers;
using Survival.Interfaces;
using Survival.Widgets.UI.Group.Window;
using Survival.Windows.Panels;

namespace Survival.Windows
{
    /// <summary>
    /// The station window: "Recipes" (the hand-craft list) alone; any other panel uid beside the
    /// current station's recipe list.
    /// </summary>
    public class CraftUpgradableManager : AbstractWindowManager, IWindowParameter<string>
    {
        private readonly UICraftWindow _view;
        private readonly List<ICrafting> _panels;
        private readonly RecipesUpgradableManager _recipes;
        private readonly StationManager _stations;
        private readonly List<ICrafting> _shown = new List<ICrafting>();

        public CraftUpgradableManager(UICraftWindow view, List<ICrafting> panels, RecipesUpgradableManager recipes,
            StationManager stations) : base(view)
        {
            _view = view;
            _panels = panels;
            _recipes = recipes;
            _stations = stations;
        }

        public void SetParameter(string uid)
        {
            if (uid != "Recipes")
            {
                // StationManager.Current must be set before the parameter is given, since the
                // recipe list is bound to it here.
                _recipes.SetStation(_stations.Current);
                _shown.Add(_recipes);
            }

            // First throws InvalidOperationException when no panel has this uid.
            _shown.Add(_panels.First(p => p.Uid == uid));
            foreach (var p in _shown) _view.Attach(p);
        }

        public override void Listen()
        {
            foreach (var p in _shown) p.Listen();
        }

        public override void Unlisten()
        {
            foreach (var p in _shown) p.Unlisten();
            // The listed panels stop listening before the base class's own Unlisten runs.
            base.Unlisten();
        }
    }
}
