// Stand-in for the Google Mobile Ads plug-in (ad service): every ad loads blank at once, and showing one prints it.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// The device id is ignored here, whereas the plug-in registers it as a test device.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public abstract class AdUnit
    {
        readonly string unitId;
        protected bool loaded;

        protected AdUnit(string unitId) => this.unitId = unitId;

        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Show()
        {
            Console.WriteLine("Ad: " + GetType().Name + " " + unitId + " shows");
            AdOpened?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : AdUnit
    {
        /// <summary>
        /// Size and position are ignored here, whereas the plug-in places the banner by them.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }
    }

    public class InterstitialAd : AdUnit
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        public bool IsLoaded() => loaded;

        public override void Show()
        {
            loaded = false;
            base.Show();
        }
    }
}
