/*
 * Exercises the upgradable-station crafting flow on the Smokehouse. Helpers fire the item, dublon
 * and back signals, set StationManager.Current before opening the station window, and read back
 * the panel's per-slot arrays and the station's stored LongEntry values. Time is moved by
 * rewriting the stored tick value Timestamp1 and then running a short frame, so finished cooks
 * need no waiting. As the asserts use them, slot states are 0 locked, 1 free, 2 cooking and 3
 * ready to collect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Acme.Gui.Controllers;
using Acme.Gui.Signals;
using Acme.Localization.Controllers;
using Containers.Controllers;
using Dublons;
using Dublons.Signals;
using Observer;
using Statistics.Signals;
using Survival.Controllers;
using Survival.Controllers.Handles;
using Survival.Models;
using Survival.Signals;
using Survival.Views;
using Survival.Views.Panels;
using Survival.Views.UIPanels;
using Survival.Windows;
using Survival.Windows.Panels;
using Things.Models;
using Xunit;

namespace Tests
{
    // Crafting on the installer's Smokehouse: slot 1 open, 2..4 locked.
    public class CraftingTests
    {
        /// <summary>
        /// DateTime ticks are 100 ns, so 10,000,000 make one second.
        /// </summary>
        private const long Sec = 10000000;
        private readonly TestScene _s = new TestScene();

        private StationInstance St => _s.Get<Stations>().Get("Smokehouse");
        private UIStationUpgradablePanel P => _s.Get<UIStationUpgradablePanel>();
        private WindowsController W => _s.Get<WindowsController>();
        private long Balance => _s.Get<Wallet>().Balance;
        /// <summary>
        /// The station's stored values, which tests edit in place to fake progress, level or
        /// elapsed time.
        /// </summary>
        private LongEntry D(string key) => St.Data.First(d => d.Key == key);
        private int Has(string uid) => _s.Get<StackContainer>().Count(uid);
        private void Add(string uid, int n) => _s.Get<AddItem>().Fire(uid, n);
        private void Dub(int n) => _s.Get<DublonAdd>().Fire(n);
        private void Back() => _s.Get<OnBack>().Fire();
        private void Ok() => _s.Get<UIPopupView>().OnOkClick();
        private static void Frame() => TestScene.Frames(0.04f);

        // For n cooks of recipe 0 (2 Fish + 1 Wood, 30 s).
        private void Give(int n)
        {
            Add("Fish", 2 * n); Add("Wood", n);
        }

        private void Open(string uid = "StationUpgradable")
        {
            _s.Get<StationManager>().Current = St;
            // The string picks the view the window opens on: "StationUpgradable" or "Recipes" in
            // these tests.
            W.Window<CraftUpgradableManager, string>().Fire(uid);
        }

        private void Cook(int recipe)
        {
            _s.Get<UIRecipesUpgradablePanel>().OnSlotClick(recipe);
            P.OnCookClick();
        }

        private void Alert(string key)
        {
            Assert.IsType<AlertPopupManager>(W.Current);
            Assert.Equal(_s.Get<LocalizationManager>().Get(key), _s.Get<UIPopupView>().Text);
            Back();
        }

        [Fact]
        public void RecipesListSelectsUnlessCraftingFocusesOnNextOpen()
        {
            var v = _s.Get<UIRecipesPanel>();
            var m = _s.Get<RecipesManager>();
            Recipe fired = null;
            _s.Get<RecipeSelect>().Listen(r => fired = r);
            foreach (var cancel in new[] { "", "Nope" })
            {
                // Focusing on an empty or unknown uid after "Rope" clears the focus, so the list
                // opens with nothing focused (-1).
                m.FocusOnRecipe("Rope"); m.FocusOnRecipe(cancel); Open("Recipes");
                Assert.Equal(-1, v.Focused);
                Back();
            }
            m.FocusOnRecipe("Rope"); Open("Recipes");
            Assert.Equal(new[] { "Axe", "Rope" }, v.Recipes.Select(r => r.Uid));
            Assert.Equal(1, v.Focused);
            v.OnSlotClick(1);
            Assert.Equal(("Rope", 1), (fired.Uid, v.Selected));
            _s.Get<ObserverManager>().GetObserver<bool>("IsCrafting").Value = true;
            v.OnSlotClick(0);
            // While the IsCrafting observer is true, slot clicks change neither the selection nor
            // the fired recipe.
            Assert.Equal(("Rope", 1), (fired.Uid, v.Selected));
        }

        [Fact]
        public void StationRecipesShowRecipeOrTextResetDeselects()
        {
            Add("Fish", 3); Open();
            var v = _s.Get<UIRecipesUpgradablePanel>();
            Assert.Equal(new[] { 1, 2 }, v.Recipes.Select(r => r.Level));
            v.OnSlotClick(0);
            Assert.Equal((0, v.Recipes[0]), (v.Selected, P.Recipe));
            // Have holds the owned count of each ingredient of the selected recipe: 3 Fish, 0
            // Wood.
            Assert.Equal(new[] { 3, 0 }, P.Have);
            v.OnSlotClick(1);
            // Slot 1 holds the level 2 recipe, above the station's level, so clicking it only
            // shows its text and keeps recipe 0.
            Assert.Equal((0, 1, v.Recipes[0]), (v.Selected, v.TextShown, P.Recipe));
            _s.Get<StationRecipeReset>().Fire();
            Assert.Equal(-1, v.Selected);
        }

        [Fact]
        public void CookTimerCompleteCollect()
        {
            string stat = null;
            _s.Get<StatisticsInc>().Listen(x => stat = x);
            Give(1); Open();
            Assert.Equal(("Level 1", "Level 2", 0f), (P.Level, P.NextLevel, P.Progress));
            Cook(0);
            Assert.Equal((0, 0), (Has("Fish"), Has("Wood")));
            Assert.Equal((2, "SmokedFish", 2), (P.States[0], P.Items[0].Uid.Uid, P.Quantities[0]));
            // Progress is processes done over processes needed for the next level: 1 of 3.
            Assert.Equal(("Smokehouse.Cook.SmokedFish", 1L, 1f / 3), (stat, D("ProcessCount").Value, P.Progress));
            Frame();
            // One 0.04 s frame into a 30 s cook shows 29 whole seconds left; speeding up costs 1
            // dublon.
            Assert.Equal((29, 1, false), (P.Timers[0], P.SpeedUpCosts[0], P.Blinks[0]));
            // Moving the slot's start back 30 s finishes the cook at once.
            D("Timestamp1").Value -= 30 * Sec; Frame();
            Assert.Equal((3, true), (P.States[0], P.Blinks[0]));
            P.OnCollectClick(0);
            Assert.Equal((2, 1, "+2"), (Has("SmokedFish"), P.States[0], P.Hints[0]));
        }

        [Fact]
        public void SpeedUpThenCollectWithoutRoom()
        {
            Give(1); Open(); Cook(0); Frame(); P.OnSpeedUpClick(0);
            Assert.Equal(2, P.States[0]);
            // With 0 dublons the first speed-up does nothing; one dublon pays for it.
            Dub(1); P.OnSpeedUpClick(0);
            Assert.Equal((3, 0L), (P.States[0], Balance));
            // 240 Stone leaves no room for the output.
            Add("Stone", 240); P.OnCollectClick(0);
            Assert.IsType<NotEnoughSpacePopupManager>(W.Current);
            Assert.Equal(3, P.States[0]);
            Ok();
            Assert.IsType<CraftUpgradableManager>(W.Current);
            // Confirming the popup returns to the station window with the slot freed (state 1).
            Assert.Equal(1, P.States[0]);
        }

        [Fact]
        public void UpgradeShortOfProgressCostsTheLevelsDublons()
        {
            Open(); P.OnUpgradeClick();
            Assert.IsType<UpgradeForDublonsManager>(W.Current);
            // With no progress the level costs 50 dublons: 49 is refused, 49 + 1 is accepted.
            Dub(49); Ok();
            Assert.Equal(0L, D("Level").Value);
            Dub(1); Ok();
            // Level index 1, shown as Level 2, is the Smokehouse's last level.
            Assert.Equal((1L, 0L, true, "Level 2"), (D("Level").Value, Balance, P.IsMax, P.Level));
        }

        [Fact]
        public void UpgradePanelLevelsUpWithIngredients()
        {
            D("ProcessCount").Value = 3; Add("Wood", 5); Add("Stone", 2);
            Open(); P.OnUpgradeClick();
            var u = _s.Get<UIUpgradeStationPanel>();
            Assert.Equal(("Smokehouse", "Level 2", "Smokes fish and meat", "smokehouse"), (u.Title, u.Level, u.Description, u.Icon));
            Assert.Equal(new[] { 5, 2 }, u.Have);
            // 5 Wood and 2 Stone are one Stone short, and a refusal takes nothing.
            u.OnUpgradeClick(); Alert("NotEnoughProducts");
            Assert.Equal((5, 2, 0L), (Has("Wood"), Has("Stone"), D("Level").Value));
            Add("Stone", 1); u.OnUpgradeClick();
            // The upgrade takes 5 Wood and 3 Stone and resets ProcessCount for the new level.
            Assert.Equal((0, 0, 1L, 0L), (Has("Wood"), Has("Stone"), D("Level").Value, D("ProcessCount").Value));
            Assert.True(P.IsMax);
        }

        [Fact]
        public void SlotCosts15Then35Then75OpensOnlyWhenPaid()
        {
            Open();
            // A price paid one dublon short leaves the slot locked; 15 + 35 + 75 = 125, the sum
            // CookAlertOrder adds.
            foreach (var (slot, price) in new[] { (1, 15), (2, 35), (3, 75) })
            {
                Assert.Equal(price, P.BuyCost);
                Dub(price - 1); P.OnBuyClick(slot);
                Assert.Equal(0, P.States[slot]);
                Dub(1); P.OnBuyClick(slot);
                Assert.Equal((1, 0L), (P.States[slot], Balance));
            }
        }

        [Fact]
        public void CookAlertOrder()
        {
            var pm = _s.Get<ProcessesManager>();
            // Cook with no recipe selected does nothing and opens no popup.
            Open(); P.OnCookClick();
            Assert.IsType<CraftUpgradableManager>(W.Current);
            Cook(0); Alert("NotEnoughProducts");
            // Ingredients for five cooks, plus two unrelated processes with id 99 that make the
            // next cook refused with NeedMoreProcesses.
            Give(5); pm.StartProcess(99); pm.StartProcess(99);
            Cook(0); Alert("NeedMoreProcesses");
            Assert.Equal(10, Has("Fish"));
            pm.RemoveProcessByTime(99); pm.RemoveProcessByTime(99);
            // Moving Timestamp1 back 30 s finishes slot 0, so no slot is free for the next cook.
            Cook(0); D("Timestamp1").Value -= 30 * Sec; Frame();
            Cook(0); Alert("CanBuySlot");
            Dub(125);
            for (var i = 1; i < 4; i++)
            {
                P.OnBuyClick(i);
                Cook(0);
            }
            // All four slots are busy and slot 0 is ready, so CanTakeItem is shown.
            Cook(0); Alert("CanTakeItem");
            P.OnCollectClick(0); Cook(0);
            Assert.Equal(new[] { 2, 2, 2, 2 }, P.States);
            // With every slot cooking and all 5 cooks' ingredients used, ItemInProgress is shown,
            // not NotEnoughProducts.
            Cook(0); Alert("ItemInProgress");
        }

        [Fact]
        public void LongestSlotIsTheProcessRecipieIsNext()
        {
            // Reads ProcessesManager's private _ends list; as these asserts show, it holds at most
            // one end time in seconds, the latest among cooking slots.
            var ends = (List<long>)typeof(ProcessesManager).GetField("_ends", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(_s.Get<ProcessesManager>());
            void Check(int nextSlot, params int[] left)
            {
                Assert.Equal(nextSlot, D("Recipie").Value);
                // Remaining seconds rounded to 30: a 30 s cook one frame old gives 29 or 30, plus
                // 9 is 38 or 39, and /30*30 gives 30.
                Assert.Equal(left, ends.Select(e => (int)(e - DateTime.Now.Ticks / Sec + 9) / 30 * 30));
            }

            // Level 1 unlocks recipe 1; 53 dublons = 15 + 35 for two slots plus 1 for each of
            // three speed-ups.
            D("Level").Value = 1; Give(2); Add("Meat", 2); Add("Wood", 2); Dub(53);
            Open(); P.OnBuyClick(1); P.OnBuyClick(2);
            Cook(0); Check(0, 30);
            // Recipe 1 takes 60 s, so the stored end is that cook, while Recipie stays at slot 0,
            // which finishes first.
            Cook(1); Check(0, 60);
            Cook(0); Check(0, 60);
            // A sped-up slot is ready at once, so it becomes Recipie, and the longest cook left is
            // 30 s.
            Frame(); P.OnSpeedUpClick(1); Check(1, 30);
            P.OnCollectClick(1); Check(0, 30);
            P.OnSpeedUpClick(0); P.OnSpeedUpClick(2); Check(0);
            // With nothing cooking, _ends is empty; Recipie points at a ready slot until every
            // slot is collected, and then becomes -1.
            P.OnCollectClick(0); P.OnCollectClick(2); Check(-1);
        }
    }
}
