using System;
using GoogleMobileAds.Api;

#if UNITY_ANDROID
namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
#endif
