// Stand-in for the ad service: logs what it shows and keeps the record for tests.
using System;
using System.Collections.Generic;
using Advertising.Enums;
using UnityEngine;

namespace Other
{
    public enum BannerPlace
    {
        Settings,
        Bank
    }

    public class AdvertiseShow
    {
        /// What was shown, in order: "interstitial <place>", "banner <place>", "banner hidden", "video <place>".
        public readonly List<string> Shown = new();
        private bool _disabled;

        public void ShowInterstitial(string place)
        {
            if (!_disabled) Show("interstitial " + place);
        }

        public void ShowBanner(BannerPlace place)
        {
            if (!_disabled) Show("banner " + place);
        }

        public void HideBanner() => Show("banner hidden");

        /// The video is watched to the end at once.
        public void ShowVideo(string place, Action<Result> onResult)
        {
            Show("video " + place);
            onResult(Result.Finished);
        }

        public bool NoInternet() => false;

        /// After it, no interstitial or banner is shown.
        public void DisableAdvertise() => _disabled = true;

        private void Show(string what)
        {
            Debug.Log("Advertise: " + what);
            Shown.Add(what);
        }
    }
}
