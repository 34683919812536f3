/*
 * Stand-in for the Google Mobile Ads (AdMob) SDK's interstitial, GoogleMobileAds.Api: the members
 * MovieInterAdManager calls. Not the SDK and no ad: LoadAd finishes loading in a later frame, Show
 * logs the ad that would cover the screen and uses it up.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        private readonly string _adUnitId;
        private bool _loading;
        private bool _loaded;
        private bool _destroyed;

        public InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        /// <summary>Loads an ad; IsLoaded() turns true in a later frame.</summary>
        public void LoadAd(AdRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            if (_destroyed || _loading || _loaded)
            {
                return;
            }
            _loading = true;
            Engine.Later(() =>
            {
                _loading = false;
                if (!_destroyed)
                {
                    _loaded = true;
                }
            });
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        /// <summary>Shows the loaded ad, once; nothing when none is loaded.</summary>
        public void Show()
        {
            if (!_loaded)
            {
                Engine.Log("[AdMob] interstitial " + _adUnitId + " not loaded, nothing shown");
                return;
            }
            _loaded = false;
            Engine.Log("[AdMob] interstitial shown");
        }

        public void Destroy()
        {
            _destroyed = true;
            _loaded = false;
        }
    }
}
