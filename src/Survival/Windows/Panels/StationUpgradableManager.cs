/*
 * Runs one crafting station's four-slot production panel. Each slot's state, start time and
 * duration are kept as LongEntry values in the current station's Data. Attach picks up
 * StationManager.Current, and Listen binds the view and pulls those entries out with SetData.
 * Step, called repeatedly, then updates the timers. A slot moves from EMPTY through buying to
 * PURCHASED, through OnCook to IN_PROGRESS, and through elapsed time or a paid speed-up to
 * COMPLETED. Collecting its output returns it to PURCHASED. The station registers with
 * ProcessesManager the process for whichever running slot has the most time left, and each cook
 * advances an upgrade-level progress bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Gui.Controllers;
using Acme.Gui.Signals;
using Acme.Localization.Controllers;
using Containers.Controllers;
using Dublons.Signals;
using InteractableInterface.Signals;
using Plugins.Extensions.Acme.Utils;
using Spreadsheets.Stepables;
using Statistics.Signals;
using Survival.Controllers;
using Survival.Controllers.Handles;
using Survival.Interfaces;
using Survival.Models;
using Survival.Signals;
using Survival.Views.UIPanels;
using Things.Models;
using Zenject;
using Cell = Containers.Models.Cell;
using Debug = UnityEngine.Debug;

namespace Survival.Windows.Panels
{
    public class StationUpgradableManager : ICrafting, IStepable
    {
        private readonly UIStationUpgradablePanel _view;
        private readonly StationManager _stationManager;
        private readonly ProcessesManager _processesManager;
        private readonly LocalizationManager _localizationManager;
        
        private readonly StackContainer _container;
        private readonly StatisticsInc _statisticsInc;
        
        private readonly Transitions _transitions;
        
        private readonly AddItem _addItem;
        private readonly UpdateInterfaceTree _updateTree;

        private readonly DublonSignals _dublonSignals;

        /// <summary>
        /// Buy price for a locked slot, indexed by how many slots are still EMPTY. With four slots
        /// the index runs from 0 to 4, so 3 locked slots cost 15 and 1 locked slot costs 75.
        /// </summary>
        private readonly int[] _costs = {0, 75, 35, 15, 0};

        private readonly StationRecipeSelect _recipeSelect;
        private readonly StationRecipeReset _recipeReset;
        
        private readonly OnBack _onBack;

        /// <summary>
        /// Slot chosen by OnBuy or OnSpeedUp, held here because the currency callbacks take no
        /// arguments. A second request made before a callback runs replaces it.
        /// </summary>
        private int _index;
        
        private StationInstance _instance;
        
        private Item[] _items;
        /// <summary>
        /// Per-slot entries paired by position: the slot state as a Cell.State value, the cook
        /// start in DateTime ticks, and the cook length in ticks. A duration of 0 means no running
        /// cook.
        /// </summary>
        private LongEntry[] _cellConditions;
        private LongEntry[] _cellTimestamps;
        private LongEntry[] _cellDurations;
        /// <summary>
        /// Slot to attend to next, written by SetNext: the first COMPLETED slot, else the running
        /// slot that finishes soonest, else -1.
        /// </summary>
        private LongEntry _nextSlot;
        /*
         * Количество изготовленных для этого конкретного уровня
         */
        private LongEntry _processCount;
        /// <summary>
        /// Zero-based station level. The UI shows it plus one, and Upgrades is indexed by it.
        /// </summary>
        private LongEntry _level;


        
        /// <summary>
        /// Last speed-up price per slot. Step recomputes it from the remaining seconds and
        /// OnSpeedUp reads it. Sized for the four slots that RefreshSlots requires.
        /// </summary>
        private int[] _speedUpCost = new int[4];


        public StationUpgradableManager(UIStationUpgradablePanel view, StackContainer container,
            StatisticsInc statisticsInc, Transitions transitions, AddItem addItem, StationManager stationManager,
            UpdateInterfaceTree updateTree, ProcessesManager processesManager, DublonSignals dublonSignals, StationRecipeSelect recipeSelect, StationRecipeReset recipeReset, OnBack onBack, LocalizationManager localizationManager)
        {
            _view = view;
            _stationManager = stationManager;
            _processesManager = processesManager;
            _localizationManager = localizationManager;
            _container = container;
            _statisticsInc = statisticsInc;
            _transitions = transitions;
            _addItem = addItem;
            _updateTree = updateTree;
            _dublonSignals = dublonSignals;
            _recipeSelect = recipeSelect;
            _recipeReset = recipeReset;
            _onBack = onBack;
        }

        public string Uid => "StationUpgradable";

        /// <summary>
        /// Caches the current station, so Attach has to run before Listen, which reads _instance
        /// throughout.
        /// </summary>
        public void Attach(UnityEngine.Transform parent)
        {
            _view.Attach(parent);
            _instance = _stationManager.Current;
        }

        /// <summary>
        /// Counts the locked slots and looks up the price. For example, 2 EMPTY slots out of 4 give
        /// _costs[2] = 35.
        /// </summary>
        private int GetCost()
        {
            var emptyCount = 0;
            foreach (LongEntry state in _cellConditions)
            {
                if (state.Value == (long)Cell.State.EMPTY)
                    emptyCount++;
            }

            return _costs[emptyCount];
        }

        public void Detach()
        {
            _view.Detach();
        }

        public void Listen()
        {
            _recipeSelect.Listen(SetRecipe);
            
            string craftTitle = _localizationManager.Get("Station.Manufacture", _instance.Name);
            string bonusTitle = _localizationManager.Get("Station.Upgrade.Bonus") + " <color=#71D316FF>+0%</color>";
            
            _view.Listen(craftTitle, OnCollect, OnBack, OnCook, OnBuy, OnSpeedUp, OnUpgradeEnabled, OnUpgradeDisabled, bonusTitle);
            
            _view.ContainerListen(null, null, _instance.StorageInput);
            _view.ContainerListen(null, null, _instance.StorageOutput);
            
            // The recipe selection is cleared on every open, so the panel always starts with no
            // recipe chosen.
            _instance.Manufacture.Recipe = null;
            
            // SetData must come before the refresh calls, because they all read the slot arrays it
            // fills.
            SetData();
            
            Refresh();
            RefreshSlots();
            RefreshUpgradePanel();

            _view.SetCostBuyCells(GetCost());
        }

        public void Unlisten()
        {
            _recipeSelect.Unlisten(SetRecipe);
            
            _view.ContainerUnlisten(_instance.StorageInput);
            _view.ContainerUnlisten(_instance.StorageOutput);
            
            _view.Unlisten();
        }

        /// <summary>
        /// Reports paused whenever the panel's GameObject is inactive in the hierarchy.
        /// </summary>
        public bool IsPaused => !_view.gameObject.activeInHierarchy;
        
        /// <summary>
        /// Walks the slots on each call. COMPLETED slots blink. For IN_PROGRESS slots, remaining =
        /// duration - (now - start): a 60 s cook started 20 s ago has 40 s left, so the timer shows
        /// 40 and the speed-up price is recomputed from 40.
        /// </summary>
        public void Step()
        {
            for (var i = 0; i < _cellConditions.Length; i++)
            {
                if (_cellConditions[i].Value == (long) Cell.State.COMPLETED)
                {
                    _view.SetBlink(i, true);
                    continue;
                }
                else if (_cellConditions[i].Value == (long) Cell.State.IN_PROGRESS)
                {
                    var delta = _cellDurations[i].Value - (DateTime.Now.Ticks - _cellTimestamps[i].Value);

                    if (delta <= 0)
                    {
                        // When time runs out, the slot becomes COMPLETED, the interface tree is
                        // told to update, and the duration is zeroed so ProcessesCount stops
                        // counting it. The continue skips the blink reset, and the next Step turns
                        // blinking on.
                        _cellConditions[i].Value = (long) Cell.State.COMPLETED;
                        RefreshSlot(i);
                        _updateTree.Fire();
                        _cellDurations[i].Value = 0;
                        continue;
                    }

                    var seconds = (int) (delta / TimeSpan.TicksPerSecond);
                    _view.SetTimer(i, seconds);
                    _speedUpCost[i] = Cost.GetInt(seconds);
                    _view.SetCostSpeedUp(i, _speedUpCost[i]);
                }

                // Reached by EMPTY, PURCHASED and still-running slots, none of which blink.
                _view.SetBlink(i, false);
            }
        }

        /*
         * Обновить статус станции.
         */
        private void Refresh()
        {
            _view.Refresh(_instance.StorageInput);
            _view.Refresh(_instance.StorageOutput);
            
            RefreshPanel();
        }

        /// <summary>
        /// While IsEnableToUnlock holds, the open-new-slot prompt replaces the recipe view.
        /// Otherwise the chosen recipe is shown, or an empty recipe area if none is chosen.
        /// </summary>
        private void RefreshPanel()
        {
            if (IsEnableToUnlock())
            {
                _view.ShowOpenNewSlot();
                return;
            }

            if (_instance.Manufacture.Recipe == null)
                _view.ResetRecipe();
            else
                _view.SetRecipe(_instance.Manufacture.Recipe, _container);
        }
        
        /// <summary>
        /// Handler for the recipe-select signal. The recipe is stored before the unlock check, so
        /// it is kept even when the prompt is shown instead.
        /// </summary>
        private void SetRecipe(StationRecipe recipe)
        {
            _instance.Manufacture.Recipe = recipe;
            if (IsEnableToUnlock())
            {
                _view.ShowOpenNewSlot();
                return;
            }
            _view.SetRecipe(recipe, _container);
        }

        /// <summary>
        /// True only when no slot is PURCHASED and at least one slot is still EMPTY. For example,
        /// EMPTY, IN_PROGRESS, COMPLETED, IN_PROGRESS gives true, while any PURCHASED slot gives
        /// false.
        /// </summary>
        private bool IsEnableToUnlock() // полностью заполнено и есть пустые
        {
            bool value = false;
            int empty = FindEmpty();
            bool isNotFilled = _cellConditions.FirstOrDefault(c => c.Value == (long)Cell.State.EMPTY) != null;

            if (empty == -1 && isNotFilled)
            {
                value = true;
            }
            return value;
        }

        /// <summary>
        /// Moves a finished slot's output into the player's container. An output cell with no thing
        /// does nothing.
        /// </summary>
        private void OnCollect(int index)
        {
            Cell cell = _instance.StorageOutput.Cells[index];

            if (cell.Thing == null) return;
            
            // When the container lacks room, nothing is collected here. Instead the NotEnoughSpace
            // popup receives a callback that performs the same collection through OnExtend.
            if (!_container.IsEnoughSpace(cell.Thing.Uid, cell.Quantity))
            {
                _transitions.NotEnoughSpaceOpen.Fire(new Action[]
                {
                    () =>
                    {
                        OnExtend(cell, index);
                    }
                });
                return;
            }
            
            OnExtend(cell, index);
        }

        private void OnExtend(Cell cell, int index)
        {
            _addItem.Fire(cell.Thing.Uid.Uid, cell.Quantity);
            
            // The hint text and icon are captured first, because cell.Reset clears the cell.
            var hint = "+" + cell.Quantity;
            var icon = cell.Thing.Icon;
            
            cell.Reset();

            _instance.StorageOutput.Fire();

            // After collection the slot returns to PURCHASED, free for the next cook, and SetNext
            // picks a new slot to attend to.
            _cellConditions[index].Value = (long) Cell.State.PURCHASED;
            _view.ShowHint(index, hint, icon);
            RefreshSlot(index);
            Refresh();
            SetNext();
        }

        /// <summary>
        /// Fires the recipe reset signal and drops the current selection before redrawing.
        /// </summary>
        private void OnBack()
        {
            _recipeReset.Fire();
            _instance.Manufacture.Recipe = null;
            Refresh();
        }

        /// <summary>
        /// Starts a cook in the first PURCHASED slot.
        /// </summary>
        private void OnCook()
        {
            var index = FindEmpty();
            if (index == -1)
            {
                // With no free slot, the popup follows a fixed precedence: any EMPTY slot suggests
                // buying one, else any COMPLETED slot suggests collecting, else every slot is
                // cooking.
                switch (GetCondition())
                {
                    case Condition.CanBuy:
                        ShowPopup("CanBuySlot");
                        break;
                    case Condition.CanTake:
                        ShowPopup("CanTakeItem");
                        break;
                    case Condition.InProgress:
                        ShowPopup("ItemInProgress");
                        break;
                }

                return;
            }

            // Every ingredient is checked before any is removed, so a failed check consumes
            // nothing.
            foreach (var ingredient in _instance.Manufacture.Recipe.Consume)
            {
                if (_container.Count(ingredient.Thing) < ingredient.Amount)
                {
                    ShowPopup("NotEnoughProducts");
                    return;
                }
            }

            // The process limit is checked only when no slot here is cooking. Only then does this
            // station have no registered process, so starting a cook would add a new one.
            if (ProcessesCount() == 0 && _processesManager.IsLimit())
            {
                _processesManager.ShowNeedMore();
                return;
            }
            
            // Counts the cooks made at the current level, which drives the upgrade progress bar.
            _processCount.Value++;
            RefreshUpgradePanel();
            
            var recipe = _instance.Manufacture.Recipe;
            // The output cell is filled with the result now, so the running slot already shows the
            // item it will yield.
            _instance.StorageOutput.Cells[index].Set(recipe.Result[0].Item, recipe.Result[0].Amount);
            _cellConditions[index].Value = (long) Cell.State.IN_PROGRESS;
            var duration = recipe.Duration;

            var resource = _instance.Name + ".Cook." + recipe.Result[0].Thing.Uid;
            
            foreach (var ingredient in recipe.Consume)
            {
                _container.Remove(ingredient.Thing, ingredient.Amount);
            }
            
            _statisticsInc.Fire(resource);

            // Duration is stored in ticks, so a 30 s recipe gives 300,000,000. It must be set
            // before RefreshProcessesOnCook, which counts nonzero durations and ranks remaining
            // times.
            _cellDurations[index].Value = duration * TimeSpan.TicksPerSecond;
            _cellTimestamps[index].Value = DateTime.Now.Ticks;
            // The selection is consumed, so each cook needs a fresh recipe choice.
            _instance.Manufacture.Recipe = null;
            _recipeReset.Fire();

            RefreshProcessesOnCook(index);
            
            Refresh();
            RefreshSlot(index);
            SetNext();
        }

        private void OnBuy(int index)
        {
            _index = index;
            // The price is the current GetCost value, and OnEnoughOnBuy is passed as the callback
            // for the subtraction.
            _dublonSignals.DublonSubtract.Fire(GetCost(), OnEnoughOnBuy);
        }
        
        /// <summary>
        /// Unlocks the slot saved in _index and reprices the rest. For example, going from 2 EMPTY
        /// slots to 1 moves the next price from 35 to 75.
        /// </summary>
        private void OnEnoughOnBuy()
        {
            _cellConditions[_index].Value = (long) Cell.State.PURCHASED;
            Refresh();
            RefreshSlot(_index);
            _view.SetCostBuyCells(GetCost());
        }

        private void OnSpeedUp(int index)
        {
            _index = index;
            // Charges the speed-up price that Step last computed for this slot.
            _dublonSignals.DublonSubtract.Fire(_speedUpCost[index], OnEnoughOnSpeedUp);
        }
        
        private void OnEnoughOnSpeedUp()
        {
            // Must run before the state change and the zeroing, because it reads this slot's
            // remaining time and nonzero duration, both of which the later lines remove.
            RefreshProcessesOnSpeedUp(_index);
            _cellConditions[_index].Value = (long) Cell.State.COMPLETED;
            RefreshSlot(_index);
            _cellDurations[_index].Value = 0;
            SetNext();
        }

        private void ShowPopup(string key)
        {
            _transitions.Alert.Fire(key);
        }

        private void RefreshSlots()
        {
            // Requires exactly four slots, matching _speedUpCost and the index range of _costs.
            // Any other count throws.
            if (_cellConditions.Length != 4) throw new Exception("[StationUpgradableMananger] RefreshSlots - длина массива задана неправильно!");

            for (var i = 0; i < _cellConditions.Length; i++)
            {
                RefreshSlot(i);
            }
        }

        private void RefreshSlot(int index)
        {
            // The view receives the raw state. EMPTY and PURCHASED slots are then cleared, while
            // IN_PROGRESS and COMPLETED slots show the output cell's thing and quantity.
            var value = (int) _cellConditions[index].Value;
            _view.RefreshSlot(index, value);

            switch (value)
            {
                case (int) Cell.State.EMPTY:
                case (int) Cell.State.PURCHASED:
                    _view.ResetItem(index);
                    break;
                case (int) Cell.State.IN_PROGRESS:
                case (int) Cell.State.COMPLETED:
                    var cell = _instance.StorageOutput.Cells[index];
                    _view.SetItem(index, cell.Thing, cell.Quantity);
                    break;
            }
        }

        /// <summary>
        /// Keeps ProcessesManager tracking only the running slot with the most time left. If the
        /// new cook is the only one running, its process is started. If the new slot now has the
        /// most time left, the previous longest, now ranked second, is removed and the new one
        /// started. A shorter new cook registers nothing.
        /// </summary>
        private void RefreshProcessesOnCook(int index)
        {
            if (ProcessesCount() == 1)
            {
                StartProcess(index);
                return;
            }
            
            var startIndex = FindByOrder(0);
            D.Plain("Max = " + startIndex).Green.Log();
            if (index == startIndex)
            {
                var waitIndex = FindByOrder(1);
                D.Plain("Second = " + waitIndex).Green.Log();
                DeleteProcess(waitIndex);
                StartProcess(startIndex);
            }
        }
        
        /// <summary>
        /// Mirror of the cook case. A sole running slot has its process removed. If the sped-up
        /// slot had the most time left, its process is removed and the second-ranked slot starts in
        /// its place. Otherwise nothing changes.
        /// </summary>
        private void RefreshProcessesOnSpeedUp(int index)
        {
            if (ProcessesCount() == 1)
            {
                DeleteProcess(index);
                return;
            }
            
            var startIndex = FindByOrder(0);
            D.Plain("Max = " + startIndex).Green.Log();
            if (index == startIndex)
            {
                var waitIndex = FindByOrder(1);
                D.Plain("Second = " + waitIndex).Green.Log();
                DeleteProcess(startIndex);
                StartProcess(waitIndex);
            }
        }

        /*
         * Найти в каком слоте осталось больше всех времени и вернуть его индекс
         */
        private int FindByOrder(int index)
        {
            // Ranks every slot by remaining ticks, including idle slots, whose values are at or
            // below zero, and returns the slot at the given rank. For remaining times of 10 s, -5
            // s, 40 s and 25 s, rank 0 is slot 2 and rank 1 is slot 3. Equal values resolve to the
            // lowest index.
            var deltas = new long[_cellDurations.Length];
            for (var i = 0; i < deltas.Length; i++)
            {
                deltas[i] = (_cellDurations[i].Value - (DateTime.Now.Ticks - _cellTimestamps[i].Value));
            }

            long value = deltas.OrderByDescending(d => d).ToArray()[index];
            for (int i = 0; i < deltas.Length; i++)
            {
                if (deltas[i] == value) return i;
            }

            return -1;
        }

        /// <summary>
        /// Passes the remaining whole seconds, truncated by integer division, so 40.7 s becomes 40.
        /// </summary>
        private void StartProcess(int index)
        {
            var time = _cellDurations[index].Value - (DateTime.Now.Ticks - _cellTimestamps[index].Value);
            _processesManager.StartProcess(time / TimeSpan.TicksPerSecond);
        }
        
        /// <summary>
        /// Removes the process whose time matches this slot's remaining whole seconds, computed the
        /// same way as in StartProcess.
        /// </summary>
        private void DeleteProcess(int index)
        {
            var time = _cellDurations[index].Value - (DateTime.Now.Ticks - _cellTimestamps[index].Value);
            _processesManager.RemoveProcessByTime(time / TimeSpan.TicksPerSecond);
        }
        
        /// <summary>
        /// Counts the cooking slots, relying on each duration being zeroed when its slot completes.
        /// </summary>
        private int ProcessesCount()
        {
            return _cellDurations.Count(t => t.Value != 0);
        }

        /*
         * Найти первый пустой слот
         */
        private int FindEmpty()
        {
            // Returns the first PURCHASED slot, meaning unlocked and idle, or -1 when there is
            // none.
            var index = -1;
            for (var i = 0; i < _cellConditions.Length; i++)
            {
                if (_cellConditions[i].Value == (int) Cell.State.PURCHASED)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        private Condition GetCondition()
        {
            for (var i = 0; i < _cellConditions.Length; i++)
            {
                if (_cellConditions[i].Value == (int) Cell.State.EMPTY)
                    return Condition.CanBuy;
            }

            for (var i = 0; i < _cellConditions.Length; i++)
            {
                if (_cellConditions[i].Value == (int) Cell.State.COMPLETED)
                    return Condition.CanTake;
            }

            return Condition.InProgress;
        }

        private void SetData()
        {
            // Entries are picked by key substring and paired by position, so the Cell, Timestamp
            // and Duration entries must appear in Data in the same slot order. The single entries
            // are null when their key is absent.
            _cellConditions = _instance.Data.Where(d => d.Key.Contains("Cell")).ToArray();
            _cellTimestamps = _instance.Data.Where(d => d.Key.Contains("Timestamp")).ToArray();
            _cellDurations = _instance.Data.Where(d => d.Key.Contains("Duration")).ToArray();
            _nextSlot = _instance.Data.FirstOrDefault(d => d.Key.Equals("Recipie"));
            _processCount = _instance.Data.FirstOrDefault(d => d.Key.Equals("ProcessCount"));
            _level = _instance.Data.FirstOrDefault(d => d.Key.Equals("Level"));
        }
        
        /// <summary>
        /// Examples: a COMPLETED slot 3 gives 3. With nothing completed and two slots running with
        /// 50 s and 12 s left, the 12 s slot is chosen. With nothing running, the result is -1.
        /// </summary>
        private void SetNext()
        {
            for (var i = 0; i < _cellConditions.Length; i++)
            {
                if (_cellConditions[i].Value == (long) Cell.State.COMPLETED)
                {
                    _nextSlot.Value = i;
                    return;
                }
            }

            var min = long.MaxValue;
            var index = -1;
            for (var i = 0; i < _cellConditions.Length; i++)
            {
                if (_cellConditions[i].Value == (long) Cell.State.IN_PROGRESS)
                {
                    var delta = (_cellDurations[i].Value - (DateTime.Now.Ticks - _cellTimestamps[i].Value));
                    if (delta < min)
                    {
                        min = delta;
                        index = i;
                    }
                }
            }

            _nextSlot.Value = index;
        }

        private void RefreshUpgradePanel()
        {
            // The maximum level is one more than the number of upgrades whose Level isn't 1. Three
            // such upgrades give a max of 4, so stored level 3 shows as max.
            var max = _instance.Upgrades.Count(p => p.Level != 1) + 1;
            if (_level.Value + 1 >= max)
            {
                _view.SetMaxLevel();
            }
            else
            {
                // Progress is cooks at this level divided by the level's required ProcessCount, so
                // 3 of 10 gives 0.3.
                var v = (float)_processCount.Value / _instance.Upgrades[_level.Value].ProcessCount;
                _view.SetProgress(v);
            }
            
            var levelNext = _localizationManager.Get("Crafting.Level");
            // Labels show level+1 and level+2, so a stored level of 0 reads as 1 and 2.
            _view.SetLevel(string.Format(levelNext, _level.Value + 1), string.Format(levelNext, _level.Value + 2));
        }
        
        /// <summary>
        /// Leaves this panel and opens the crafting window on UprgadeStation, the Uid of
        /// UpgradeStationManager.
        /// </summary>
        private void OnUpgradeEnabled()
        {
            _onBack.Fire();
            _transitions.Craft.Fire("UprgadeStation");
        }

        private void OnUpgradeDisabled()
        {
            // Opens the currency upgrade popup, priced by the current level's upgrade entry.
            _transitions.UpgradeForDublons.Fire(_instance.Upgrades[_level.Value].Dublons);
        }

        /// <summary>
        /// Window-opening signals resolved once from WindowsController, each carrying the payload
        /// its window receives.
        /// </summary>
        public class Transitions
        {
            public readonly OpenSignal<AlertPopupManager, string> Alert;
            public readonly OpenSignal<NotEnoughSpacePopupManager, Action[]> NotEnoughSpaceOpen;
            public readonly OpenSignal<CraftUpgradableManager, string> Craft;
            public readonly OpenSignal<UpgradeForDublonsManager, int> UpgradeForDublons;

            public Transitions(WindowsController window)
            {
                Alert = window.Window<AlertPopupManager, string>();
                NotEnoughSpaceOpen = window.Window<NotEnoughSpacePopupManager, Action[]>();
                Craft = window.Window<CraftUpgradableManager, string>();
                UpgradeForDublons = window.Window<UpgradeForDublonsManager, int>();
            }
        }

        /// <summary>
        /// Reason no free slot exists, chosen by GetCondition in the precedence CanBuy, CanTake,
        /// InProgress.
        /// </summary>
        private enum Condition
        {
            CanBuy,
            CanTake,
            InProgress
        }
    }
}
