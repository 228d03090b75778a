/*
 * Event data for a failed ad load, holding only its message text.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public String Message
        {
            get;
            set;
        }
    }
}
