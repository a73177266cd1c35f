/*
 * Keeps the hand-craft panel's state as plain fields: the recipe list plus the selected and
 * focused indices, with -1 meaning none. A slot click is forwarded to the callback given to
 * Listen; before any Listen or after Unlisten, clicks do nothing.
 */
using System;
using System.Collections.Generic;
using Things.Models;

namespace Survival.Views.Panels
{
    /// <summary>The hand-craft recipe list: the recipes, the selected and the focused slot (-1: none).</summary>
    public class UIRecipesPanel : UIPanelView
    {
        public List<Recipe> Recipes;
        public int Selected = -1, Focused = -1;

        private Action<int> _onSlot;

        public void Listen(Action<int> onSlot)
        {
            _onSlot = onSlot;
        }

        public void Unlisten()
        {
            _onSlot = null;
        }

        public void SetRecipes(List<Recipe> recipes) => Recipes = recipes;
        public void Select(int index) => Selected = index;
        public void Deselect() => Selected = -1;
        public void FocusElement(int index) => Focused = index;

        public void OnSlotClick(int index) => _onSlot?.Invoke(index);
    }
}
