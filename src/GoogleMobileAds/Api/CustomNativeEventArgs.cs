using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    // Class for args passed with custom native template ad events.
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// The custom native template ad that raised the event being handled.
        /// </summary>
        public CustomNativeTemplateAd nativeAd
        {
            get;
            set;
        }
    }
}
