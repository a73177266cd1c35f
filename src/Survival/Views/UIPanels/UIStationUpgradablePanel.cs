using System;
using System.Linq;
using Containers.Controllers;
using Containers.Models;
using Survival.Models;
using Things.Models;

namespace Survival.Views.UIPanels
{
    /// <summary>
    /// The station panel: four slots (state, item, timer, speed-up price, blink, hint), the chosen
    /// recipe with the inventory's counts (or the offer to buy a slot), the level and its progress.
    /// </summary>
    public class UIStationUpgradablePanel : UIPanelView
    {
        public string Title, Bonus, Level, NextLevel;
        public readonly int[] States = new int[4], Quantities = new int[4], Timers = new int[4], SpeedUpCosts = new int[4];
        public readonly Item[] Items = new Item[4];
        public readonly bool[] Blinks = new bool[4];
        public readonly string[] Hints = new string[4];
        public int BuyCost;
        public bool OpenNewSlot, IsMax;
        public StationRecipe Recipe;
        /// <summary>The inventory's count of each ingredient the recipe consumes.</summary>
        public int[] Have;
        public float Progress;

        private Action<int> _onCollect, _onBuy, _onSpeedUp;
        private Action _onBack, _onCook, _onUpgradeEnabled, _onUpgradeDisabled;

        public void Listen(string title, Action<int> onCollect, Action onBack, Action onCook, Action<int> onBuy,
            Action<int> onSpeedUp, Action onUpgradeEnabled, Action onUpgradeDisabled, string bonus)
        {
            Title = title;
            Bonus = bonus;
            _onCollect = onCollect;
            _onBack = onBack;
            _onCook = onCook;
            _onBuy = onBuy;
            _onSpeedUp = onSpeedUp;
            _onUpgradeEnabled = onUpgradeEnabled;
            _onUpgradeDisabled = onUpgradeDisabled;
        }

        public void Unlisten()
        {
            _onCollect = _onBuy = _onSpeedUp = null;
            _onBack = _onCook = _onUpgradeEnabled = _onUpgradeDisabled = null;
        }

        // A storage's own widget (click and hold actions) isn't drawn: the slots show the output.
        public void ContainerListen(Action<int> onClick, Action<int> onHold, Storage storage)
        {
            storage.Changed += Refresh;
        }

        public void ContainerUnlisten(Storage storage)
        {
            storage.Changed -= Refresh;
        }

        public void Refresh(Storage storage)
        {
        }

        public void ShowOpenNewSlot()
        {
            OpenNewSlot = true;
            Recipe = null;
        }

        public void ResetRecipe()
        {
            OpenNewSlot = false;
            Recipe = null;
        }

        public void SetRecipe(StationRecipe recipe, StackContainer container)
        {
            OpenNewSlot = false;
            Recipe = recipe;
            Have = recipe.Consume.Select(i => container.Count(i.Thing)).ToArray();
        }

        public void SetBlink(int index, bool value) => Blinks[index] = value;
        public void SetTimer(int index, int seconds) => Timers[index] = seconds;
        public void SetCostSpeedUp(int index, int cost) => SpeedUpCosts[index] = cost;
        public void SetCostBuyCells(int cost) => BuyCost = cost;
        public void RefreshSlot(int index, int state) => States[index] = state;
        public void ShowHint(int index, string hint, string icon) => Hints[index] = hint;

        public void ResetItem(int index)
        {
            SetItem(index, null, 0);
        }

        public void SetItem(int index, Item item, int quantity)
        {
            Items[index] = item;
            Quantities[index] = quantity;
        }

        public void SetMaxLevel()
        {
            IsMax = true;
        }

        public void SetProgress(float value)
        {
            IsMax = false;
            Progress = value;
        }

        public void SetLevel(string level, string next)
        {
            Level = level;
            NextLevel = next;
        }

        public void OnBackClick() => _onBack?.Invoke();

        /// <summary>The cook button is shown only with a recipe or the new-slot offer.</summary>
        public void OnCookClick()
        {
            if (Recipe != null || OpenNewSlot) _onCook?.Invoke();
        }

        // Each slot shows only the button of its state.
        public void OnBuyClick(int index) => Click(index, Cell.State.EMPTY, _onBuy);
        public void OnSpeedUpClick(int index) => Click(index, Cell.State.IN_PROGRESS, _onSpeedUp);
        public void OnCollectClick(int index) => Click(index, Cell.State.COMPLETED, _onCollect);

        /// <summary>Full progress opens the upgrade; short of it, upgrade for dublons; none at max level.</summary>
        public void OnUpgradeClick()
        {
            if (IsMax) return;
            (Progress >= 1 ? _onUpgradeEnabled : _onUpgradeDisabled)?.Invoke();
        }

        private void Click(int index, Cell.State state, Action<int> action)
        {
            if (States[index] == (int)state) action?.Invoke(index);
        }
    }
}
