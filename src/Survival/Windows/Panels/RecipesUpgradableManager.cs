/*
 * Shows a station's recipes sorted by Level and fires the station recipe select signal when a slot
 * is picked. A low-level slot shows its text instead, and the reset signal clears the selection.
 * SetStation must run before Listen, because Listen hands the stored list and station to the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Gui.Interfaces;
using Survival.Interfaces;
using Survival.Models;
using Survival.Signals;
using Survival.Views.Panels;
using UnityEngine;

namespace Survival.Windows.Panels
{
	public class RecipesUpgradableManager : ICrafting, IPanel
	{
		private readonly UIRecipesUpgradablePanel _view;
		private readonly StationRecipeSelect _onSelect;
		private readonly StationRecipeReset _recipeReset;
		private StationInstance _station;
		private List<StationRecipe> _recipes;

		public RecipesUpgradableManager(UIRecipesUpgradablePanel view, StationRecipeSelect onSelect,
			StationRecipeReset recipeReset)
		{
			_onSelect = onSelect;
			_view = view;
			_recipeReset = recipeReset;
		}

		public string Uid => "RecipesUpgradable";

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
			_recipeReset.Listen(OnReset);
			_view.Listen(OnSlot, OnLowLevel);
			_view.SetRecipes(_recipes, _station);
			_view.Deselect();
		}

		public void Unlisten()
		{
			_recipeReset.Unlisten(OnReset);
			_view.Unlisten();
		}

		private void OnSlot(int index)
		{
			_view.Select(index);
			_onSelect.Fire(_recipes[index]);
		}

		private void OnLowLevel(int index)
		{
			_view.ShowText(index);
		}

		private void OnReset()
		{
			_view.Deselect();
		}

		public void SetStation(StationInstance value)
		{
			_station = value;
			// ToList builds a new list, so the sort below leaves the station's own collection
			// untouched.
			_recipes = value.Recipes.ToList();

			_recipes.Sort((a, b) => a.Level.CompareTo(b.Level));
		}
	}
}
