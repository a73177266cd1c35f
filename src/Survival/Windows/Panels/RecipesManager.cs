/*
 * Shows the visible recipes in a panel, ordered by their Order value, and fires the recipe select
 * signal when a slot is picked, unless the shared IsCrafting observer is true. FocusOnRecipe
 * stores a pending index, and the next Listen applies it after filling and deselecting the view.
 */
using System.Collections.Generic;
using System.Linq;
using Acme.Gui.Interfaces;
using Observer;
using Observer.Interfaces;
using Save.Models;
using Survival.Interfaces;
using Survival.Signals;
using Survival.Views.Panels;
using Things.Models;
using UnityEngine;

namespace Survival.Windows.Panels
{
	public class RecipesManager : ICrafting, IPanel
	{
		private readonly UIRecipesPanel _view;
		private readonly RecipeSelect _onSelect;
		private readonly ObserverManager _observerManager;
		private readonly List<Recipe> _recipes;
		private readonly PlayerJson _player;
		private IObserver<bool> _isCrafting;
		private int _index = -1;

		public RecipesManager(UIRecipesPanel view, Items items, RecipeSelect onSelect, ObserverManager observerManager)
		{
			_onSelect = onSelect;
			_observerManager = observerManager;
			// Hidden recipes are dropped here, so slot indices from the view refer to this
			// filtered, sorted list.
			_recipes = items.Recipes.Where(recipe => recipe.IsVisible).ToList();
			_recipes.Sort((a, b) => a.Order.CompareTo(b.Order));
			_view = view;
			_isCrafting = _observerManager.GetObserver<bool>("IsCrafting");
		}

		public string Uid => "Recipes";

		public void Attach(Transform parent)
		{
			_view.Attach(parent);
		}

		public void Detach()
		{
			_view.Detach();
		}

		public void Listen()
		{
			_view.Listen(OnSlot);
			_view.SetRecipes(_recipes);
			_view.Deselect();
			// A focus requested through FocusOnRecipe is applied once on the next Listen, then
			// cleared; -1 means no pending focus.
			if (_index != -1)
			{
				_view.FocusElement(_index);
				_index = -1;
			}
		}

		public void Unlisten()
		{
			_view.Unlisten();
		}

		private void OnSlot(int index)
		{
			// Clicks are ignored while crafting runs, so the selection cannot change mid-craft.
			if (_isCrafting.Value) return;
			_view.Select(index);
			_onSelect.Fire(_recipes[index]);
		}

		public void FocusOnRecipe(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				_index = -1;
				return;
			}
			// FindIndex gives -1 when no recipe has this Uid, and Listen treats that as no focus.
			_index = _recipes.FindIndex(f => f.Uid == value);
		}
	}
}
