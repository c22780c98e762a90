/*
 * Stand-ins for the plug-in types that the game's files name and never call: the Gamelogic
 * extensions' version attribute and the Google Mobile Ads event and request types.
 */
using System;

namespace Gamelogic.Extensions.Internal
{
    [AttributeUsage(AttributeTargets.All)]
    public class VersionAttribute : Attribute
    {
        public VersionAttribute(int major, int minor, int patch)
        {
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
