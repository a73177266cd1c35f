/*
 * Holds the upgrade panel's shown values as public fields and forwards back and upgrade clicks to
 * the callbacks from Listen, doing nothing once Unlisten clears them. Show copies the given texts
 * and ingredients and counts each ingredient in the container at that moment, so Have keeps those
 * counts until Show runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Containers.Controllers;
using Things.Models;

namespace Survival.Views.UIPanels
{
    /// <summary>The station upgrade panel: name, next level, description, icon, ingredients and the inventory's counts.</summary>
    public class UIUpgradeStationPanel : UIPanelView
    {
        public string Title, Level, Description, Icon, Bonus;
        public List<Ingredient> Ingredients;
        public int[] Have;

        private Action _onBack, _onUpgrade;

        public void Listen(Action onBack, Action onUpgrade)
        {
            _onBack = onBack;
            _onUpgrade = onUpgrade;
        }

        public void Unlisten()
        {
            _onBack = _onUpgrade = null;
        }

        public void Show(string title, string level, string description, string icon, List<Ingredient> ingredients,
            StackContainer container, string bonus)
        {
            Title = title;
            Level = level;
            Description = description;
            Icon = icon;
            Ingredients = ingredients;
            // Have[i] matches Ingredients[i].
            Have = ingredients.Select(i => container.Count(i.Thing)).ToArray();
            Bonus = bonus;
        }

        public void OnBackClick() => _onBack?.Invoke();
        public void OnUpgradeClick() => _onUpgrade?.Invoke();
    }
}
