using System;
using System.Collections.Generic;
using System.Linq;
using Survival.Models;

namespace Survival.Views.Panels
{
    /// <summary>
    /// A station's recipe list: the recipes, the selected slot and the slot whose text shows (-1: none).
    /// A recipe above the station's level (Level from 1, the station's from 0) answers with its text.
    /// </summary>
    public class UIRecipesUpgradablePanel : UIPanelView
    {
        public List<StationRecipe> Recipes;
        public int Selected = -1, TextShown = -1;

        private StationInstance _station;
        private Action<int> _onSlot, _onLowLevel;

        public void Listen(Action<int> onSlot, Action<int> onLowLevel)
        {
            _onSlot = onSlot;
            _onLowLevel = onLowLevel;
        }

        public void Unlisten()
        {
            _onSlot = _onLowLevel = null;
        }

        public void SetRecipes(List<StationRecipe> recipes, StationInstance station)
        {
            Recipes = recipes;
            _station = station;
        }

        public void Select(int index)
        {
            Selected = index;
            TextShown = -1;
        }

        public void Deselect() => Selected = -1;
        public void ShowText(int index) => TextShown = index;

        public void OnSlotClick(int index)
        {
            var level = _station.Data.First(d => d.Key == "Level").Value;
            (Recipes[index].Level > level + 1 ? _onLowLevel : _onSlot)?.Invoke(index);
        }
    }
}
