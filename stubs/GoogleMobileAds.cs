/*
 * Stands in for the Google Mobile Ads types that src/GoogleMobileAds does not hold: BannerView,
 * InterstitialAd, AdSize, AdRequest and the two event argument types. No network work: a load
 * counts as loaded at once, and each call says in one line what it does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        /// <summary>
        /// Width and height are ignored in this stub, unlike the plugin's AdSize, which keeps them.
        /// </summary>
        public AdSize(int width, int height)
        {
        }
    }

    public class AdRequest
    {
        public readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public override string ToString() => extras.Count == 0 ? "personalized" : string.Join(" ", extras.Select(e => e.Key + "=" + e.Value));

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.extras[key] = value;
                return this;
            }

            public AdRequest Build() => request;
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        public bool loaded, shown;

        /// <summary>
        /// Size and position are ignored here, while the plugin places the banner by them.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Engine.Print($"banner {adUnitId} requested ({request})");
        }

        public void Show()
        {
            shown = true;
            Engine.Print("banner shown");
        }

        public void Hide()
        {
            shown = false;
            Engine.Print("banner hidden");
        }

        public void Destroy()
        {
            shown = loaded = false;
            Engine.Print("banner destroyed");
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Engine.Print($"interstitial {adUnitId} requested ({request})");
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Engine.Print("interstitial shown");
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
