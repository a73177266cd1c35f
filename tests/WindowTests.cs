/*
 * Exercise the windows controller on a fresh scene per test: opening windows, stacking popups,
 * closing them by button or OnBack, and the effects on settings, ads, analytics and the status
 * bar. Tests drive views through their click handlers, then read W.Current, view fields and
 * GameObject activity. Restart rebuilds the scene on the same data folder, so saved settings can
 * be read back.
 */
using System;
using System.Linq;
using Acme.Analytics;
using Acme.Gui.Controllers;
using Acme.Gui.Signals;
using Acme.Market;
using Other;
using Setting.Models;
using Survival.Signals;
using Survival.Views;
using Survival.Views.Panels;
using Survival.Views.UIView;
using Survival.Widgets.UI.Group.Window;
using Survival.Windows;
using Survival.Windows.Panels;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Windows opened through the installer's windows controller.
    public class WindowTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own scene and
        /// temporary data folder.
        /// </summary>
        private readonly TestScene _s = new TestScene();
        private WindowsController W => _s.Get<WindowsController>();
        private UIPopupView Popup => _s.Get<UIPopupView>();
        private UIPauseView Pause => _s.Get<UIPauseView>();
        private bool Active<T>() where T : Component => _s.Get<T>().gameObject.activeSelf;

        [Fact]
        public void PauseWindowShowsEditsAndSavesTheSettings()
        {
            var ads = _s.Get<AdvertiseShow>();
            W.Open<PauseManager>();
            var v = Pause;
            // Defaults on a fresh data folder: vibration on, graphics 1, full volume, half
            // sensitivity.
            Assert.Equal((true, 1, 1f, 0.5f), (v.Vibration, v.Graphics, v.Volume, v.Sensitivity));
            Assert.Equal(new[] { "interstitial settings", "banner Settings" }, ads.Shown);
            v.OnVolumeChanged(0.5f);
            v.OnSensitivityChanged(0.25f);
            v.OnVibrateClick();
            v.OnGraphicsClick();
            Assert.Equal((false, 2), (v.Vibration, v.Graphics));
            v.OnLanguageClick();
            v.OnRestoreClick();
            // Restore opens an attention popup on top of the pause window, and its OK returns to
            // PauseManager.
            Assert.IsType<AlertAttentionPopupManager>(W.Current);
            Assert.Equal("Покупки восстановлены", Popup.Text);
            Popup.OnOkClick();
            Assert.IsType<PauseManager>(W.Current);
            v.OnCloseClick();
            Assert.Null(W.Current);
            Assert.False(Active<UIPauseView>());
            Assert.Equal("banner hidden", ads.Shown.Last());
            var e = _s.Get<AnalyticsManager>().Events.Single(x => x.Name == "window.look.pause");
            Assert.IsType<int>(e.Parameters["Time"]);

            // Restart builds a new scene on the same DataPath, so these values come from what the
            // first scene saved.
            _s.Restart();
            W.Open<PauseManager>();
            v = Pause;
            Assert.Equal((false, 2, 0.5f, 0.25f), (v.Vibration, v.Graphics, v.Volume, v.Sensitivity));
        }

        [Fact]
        public void StatusBarFollowsTheSignalsUntilUnlisten()
        {
            var sig = _s.Get<StatusSignals>();
            var bar = _s.Get<UIHudStatusBar>().Statuses;
            Assert.True(Active<UIHudStatusBar>());
            sig.Show.Fire("X");
            Assert.Contains("X", bar);
            sig.Hide.Fire("X");
            Assert.Empty(bar);
            sig.Show.Fire("X");
            // After Unlisten the Hide and Show signals no longer reach the bar, so it keeps the X
            // shown before and never gets Y.
            _s.Get<StatusManager>().Unlisten();
            sig.Hide.Fire("X");
            sig.Show.Fire("Y");
            Assert.Equal(new[] { "X" }, bar);
        }

        [Fact]
        public void PopupsShowTheirTextAndClose()
        {
            W.Window<AlertPopupManager, string>().Fire("NotEnoughProducts");
            Assert.Equal("Not enough products", Popup.Text);
            Popup.OnOkClick();
            Assert.Null(W.Current);

            var ran = 0;
            var space = W.Window<NotEnoughSpacePopupManager, Action[]>();
            space.Fire(new Action[] { () => ran++, () => ran++ });
            Assert.Equal("Not enough space in the inventory", Popup.Text);
            // Closing the not-enough-space popup drops the actions, while OK runs each of them
            // once, giving 2.
            Popup.OnCloseClick();
            Assert.Equal(0, ran);
            space.Fire(new Action[] { () => ran++, () => ran++ });
            Popup.OnOkClick();
            Assert.Equal(2, ran);
            Assert.Null(W.Current);

            W.Window<PurchaseDonePopupManager, Goods>().Fire(_s.Get<GoodsList>().All.First());
            Assert.Equal("Purchase done nuclear_coins x100", Popup.Text);
        }

        [Fact]
        public void BankWindowHoldsItsPanelListenedWhileOpen()
        {
            var panel = _s.Get<UIRegularIAPsPanel>();
            W.Open<BankManager>();
            // Opening the bank reparents the shared panel under the bank window's transform.
            Assert.Same(_s.Get<UIBankWindow>().transform, panel.transform.parent);
            Assert.True(panel.gameObject.activeInHierarchy);
            Engine.Frame(0.02f);
            panel.OnVideoClick();
            Assert.IsType<PurchaseDonePopupManager>(W.Current);
            // The first OnBack closes the purchase popup, and the second closes the bank, which
            // deactivates the panel.
            _s.Get<OnBack>().Fire();
            _s.Get<OnBack>().Fire();
            Assert.False(panel.gameObject.activeSelf);
            panel.OnVideoClick();
            // There is exactly one video bank entry, because the click made while the panel is
            // inactive adds none.
            Assert.Single(_s.Get<AdvertiseShow>().Shown, "video bank");
        }

        [Fact]
        public void OnBackClosesOnlyTheTopWindow()
        {
            W.Open<PauseManager>();
            W.Open<BankManager>();
            W.Window<AlertPopupManager, string>().Fire("CanBuySlot");
            _s.Get<OnBack>().Fire();
            Assert.IsType<BankManager>(W.Current);
            // OnBack closed only the popup, so the bank and the pause window below it stay active.
            Assert.Equal((false, true, true), (Active<UIPopupView>(), Active<UIBankWindow>(), Active<UIPauseView>()));
            _s.Get<OnBack>().Fire();
            Assert.IsType<PauseManager>(W.Current);
            Assert.Equal((false, true), (Active<UIBankWindow>(), Active<UIPauseView>()));
            _s.Get<OnBack>().Fire();
            Assert.Null(W.Current);
            Assert.False(Active<UIPauseView>());
        }

        [Fact]
        public void GraphicsCyclesAndSensitivityKeepsItsOffset()
        {
            var settings = _s.Get<GameSettings>();
            W.Open<PauseManager>();
            // Graphics starts at 1, and each click steps it through 2, 0, 1, wrapping after 2.
            Assert.Equal(new[] { 2, 0, 1 }, Enumerable.Range(0, 3).Select(_ => { Pause.OnGraphicsClick(); return Pause.Graphics; }));
            Assert.Equal(1, settings.Graphics);
            Pause.OnSensitivityChanged(0.25f);
            // The view shows sensitivity 0.5 below the stored value: 0.25 on the slider is stored
            // as 0.75, and reopening shows 0.25 again.
            Assert.Equal(0.75f, settings.Sensitivity);
            Pause.OnCloseClick();
            W.Open<PauseManager>();
            Assert.Equal(0.25f, Pause.Sensitivity);
        }
    }
}
