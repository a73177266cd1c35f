/*
 * Checks the bank window in a live TestScene. Open seeds the saved video timer and the last-exit
 * timestamp in IDataService before opening the window, and Engine.Frame advances time, so the
 * video cell's charges, countdown and saved timer can be read back. Purchases start with the
 * view's buy click but pay only when MarketController.CompletePurchase is called, so each test
 * controls when the store pays.
 */
using System;
using System.Linq;
using Acme.Cloud.DataService.Interfaces;
using Acme.Gui.Controllers;
using Acme.Gui.Signals;
using Acme.Market;
using DefaultNamespace;
using Dublons;
using Other;
using Survival.Views;
using Survival.Views.UIView;
using Survival.Windows;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The bank window opened through the installer's windows controller.
    public class BankTests
    {
        private const string TimerKey = "iaps.video.timer";
        /// <summary>
        /// A fresh scene per test, since xUnit builds a new instance of the class for each Fact.
        /// </summary>
        private readonly TestScene _s = new TestScene();
        private UIRegularIAPsPanel View => _s.Get<UIRegularIAPsPanel>();
        private WindowsController W => _s.Get<WindowsController>();
        private long Balance => _s.Get<Wallet>().Balance;
        private float Timer => _s.Get<IDataService>().GetFloat(TimerKey);

        // Opens the bank last saved `away` seconds ago, with the saved video timer if given.
        private void Open(int away, float timer = -1)
        {
            var data = _s.Get<IDataService>();
            if (timer >= 0) data.SetFloat(TimerKey, timer);
            // Only this timestamp decides the time away; Open rewrites it each time, so frames run
            // while the window is closed add nothing.
            data.SetLong("iaps.manager.exit", DateTime.Now.AddSeconds(-away).Ticks);
            W.Open<BankManager>();
        }

        private void Buy(int pack)
        {
            View.OnBuyClick(pack);
            _s.Get<MarketController>().CompletePurchase();
        }

        [Fact]
        public void OpeningListsTheCoinPacksWithTheStoreItems()
        {
            W.Open<BankManager>();
            Assert.Equal(new[] { "nuclear_coins_small", "nuclear_coins_big" }, View.Goods.Select(g => g.Uid));
            Assert.Equal(new[] { "nuclear_coins_small", "nuclear_coins_big" }, View.Iaps.Select(i => i.Uid));
        }

        [Fact]
        public void APackGivesItsCoinsOnlyWhenTheStorePays()
        {
            var ads = _s.Get<AdvertiseShow>();
            W.Open<BankManager>();
            View.OnBuyClick(0);
            Assert.False(_s.Get<Loading>().IsRunning);
            Assert.Equal(0, Balance);
            Assert.IsType<BankManager>(W.Current);
            _s.Get<MarketController>().CompletePurchase();
            Assert.Equal(100, Balance);
            Assert.IsType<PurchaseDonePopupManager>(W.Current);
            Assert.Equal("Purchase done nuclear_coins x100", _s.Get<UIPopupView>().Text);
            W.Open<PauseManager>();
            Assert.Empty(ads.Shown);
        }

        [Fact]
        public void VideoSpendsAChargeForCoinsAndTheTimerIsSaved()
        {
            Open(0, 28800);
            Engine.Frame(600);
            var cell = View.VideoCell;
            // 28800 saved plus 600 gives 29400: one charge (29400 / 28800), and 57600 − 29400 =
            // 28200 s, shown as 07:50:00, until the second.
            Assert.Equal((1, true, "07:50:00"), (cell.Charges, cell.Active, cell.Time));
            View.OnVideoClick();
            Assert.Equal(20, Balance);
            Assert.Equal("Purchase done nuclear_coins x20", _s.Get<UIPopupView>().Text);
            _s.Get<OnBack>().Fire();
            Engine.Frame(600);
            // Spending the charge leaves 600 and the next 600 s make 1200, so 28800 − 1200 = 27600
            // s (07:40:00) until a charge, and the click below gives nothing.
            Assert.Equal((0, false, "07:40:00"), (cell.Charges, cell.Active, cell.Time));
            View.OnVideoClick();
            Assert.Equal(20, Balance);
            Assert.Equal(1200, Timer);

            _s.Restart();
            Open(2 * 86400);
            Engine.Frame(0);
            // 1200 plus two days away is capped at 86400, which holds three 28800 s charges.
            Assert.Equal(86400, Timer);
            Assert.Equal(3, View.VideoCell.Charges);
        }

        [Fact]
        public void TheTimerRunsOnlyWhileOpenAndCatchesUpOnReopening()
        {
            Open(0, 0);
            Engine.Frame(600);
            _s.Get<OnBack>().Fire();
            TestScene.Frames(6000, 600);
            Assert.Equal(600, Timer);
            Open(3600);
            Engine.Frame(0);
            // 600 from the first opening plus the 3600 s away; the 6000 s of frames while closed
            // do not count.
            Assert.Equal(4200, Timer);
        }

        [Fact]
        public void ChargesFollowTheTimerUpToTheDailyCap()
        {
            Open(0, 0);
            for (var i = 1; i <= 160; i++)
            {
                Engine.Frame(600);
                var t = Math.Min(600 * i, 86400);
                // Each step adds 600 s: at i = 48 the timer reaches 28800 and the cell turns
                // active with one charge; from i = 144 it stays at 86400 with three.
                Assert.Equal((t / 28800, t >= 28800, t), (View.VideoCell.Charges, View.VideoCell.Active, (int)Timer));
            }
        }

        [Fact]
        public void OnlyTheFirstPaidPurchaseOfAnOpeningIsRewarded()
        {
            var onBack = _s.Get<OnBack>();
            W.Open<BankManager>();
            Buy(0);
            onBack.Fire();
            Buy(1);
            Assert.Equal(100, Balance);
            Assert.IsType<BankManager>(W.Current);
            onBack.Fire();
            W.Open<BankManager>();
            Buy(1);
            // A new opening rewards again: 600 − 100 means the big pack gives 500.
            Assert.Equal(600, Balance);
        }
    }
}
