/*
 * Runs the pause/settings window. Show loads the current GameSettings into the view before the
 * base window shows, then requests an interstitial and a settings banner. Hide removes the banner
 * first. Listen records when the window opened and binds the controls, each of which writes
 * straight into GameSettings. OnClose reports how long the window stayed open, saves the settings
 * and fires back.
 */
using System;
using System.Collections.Generic;
using Acme.Analytics;
using Acme.Gui.Abstractions;
using Acme.Gui.Controllers;
using Acme.Gui.Signals;
using DefaultNamespace;
using DG.Tweening;
using Other;
using Setting.Models;
using Survival.Models.Separate;
using Survival.Views;
using Zenject;

namespace Survival.Windows
{
    public class PauseManager : AbstractWindowManager
    {
        private readonly UIPauseView _view;
        private readonly OnBack _onBack;
        private readonly GameSettings _settings;
        private readonly AnalyticsManager _analytics;
        private readonly AdvertiseShow _advertiseShow;
        private readonly Transitions _transitions;
        private readonly AdvertiseSplash _splash;
        
        private DateTime _openTime;
        private Tween _bannerWait;

        public PauseManager(UIPauseView view, OnBack onBack, GameSettings settings, AnalyticsManager analytics, AdvertiseShow advertiseShow, Transitions transitions) : base(view)
        {
            _view = view;
            _onBack = onBack;
            _settings = settings;
            _analytics = analytics;
            _advertiseShow = advertiseShow;
            _transitions = transitions;
        }

        public override void Show()
        {
            _view.SetVibration(_settings.Vibration);
            _view.SetGraphics(_settings.Graphics);
            // The slider works on a scale 0.5 below the stored sensitivity, so a stored 1.2 shows
            // as 0.7. OnSensitivity adds the 0.5 back.
            _view.SetSensitivity(_settings.Sensitivity - 0.5f);
            _view.SetVolume(_settings.Volume);

            // The view is filled before the base Show, so it appears with current values.
            base.Show();

            _advertiseShow.ShowInterstitial("settings");
            _advertiseShow.ShowBanner(BannerPlace.Settings);
        }

        public override void Hide(Action onComplete)
        {
            _advertiseShow.HideBanner();

            base.Hide(onComplete);
        }

        public override void Listen()
        {
            _openTime = DateTime.Now;
            _view.Listen(OnClose, OnVolume, OnSensitivity, OnLanguage, 
                OnVibrate, OnGraphics, OnRestorePurchases);
        }

        private void OnRestorePurchases()
        {
            _transitions.Alert.Fire("RestorePurchases");
        }

        private void OnGraphics()
        {
            // The settings toggle returns the new value, which the view then displays; OnVibrate
            // works the same way.
            _view.SetGraphics(_settings.SetGraphics());
        }

        private void OnVibrate()
        {
            _view.SetVibration(_settings.SetVibration());
        }

        private void OnClose()
        {
            // Seconds the window was open, rounded by TimeManager and sent as the Time field of
            // the analytics event.
            var time = TimeManager.RoundTime((DateTime.Now - _openTime).TotalSeconds);

            _analytics.Event("window.look.pause", new Dictionary<string, object>
            {
                {"Time", time}
            });

            _settings.Save();
            _onBack.Fire();
        }

        private void OnLanguage()
        {
            _settings.NextLanguage();
        }

        private void OnSensitivity(float value)
        {
            _settings.Sensitivity = value + 0.5f;
        }

        private void OnVolume(float value)
        {
            _settings.Volume = value;
        }

        /// <summary>
        /// Alert opener resolved once from WindowsController and used for the restore-purchases
        /// message.
        /// </summary>
        public class Transitions
        {
            public readonly OpenSignal<AlertAttentionPopupManager, string> Alert;

            public Transitions(WindowsController windows)
            {
                Alert = windows.Window<AlertAttentionPopupManager, string>();
            }
        }
    }
}
