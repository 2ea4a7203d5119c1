/*
 * Tells the platform from Unity's Application.platform; Android and the iPhone player are the only
 * platforms checked.
 */
using UnityEngine;

namespace GameLogic
{
    public static class PlatformHelper
    {
        public static bool IsAndroid()
        {
            return Application.platform == RuntimePlatform.Android;
        }

        /// <summary>
        /// Android and iOS.
        /// </summary>
        public static bool IsMobile()
        {
            return IsAndroid() || Application.platform == RuntimePlatform.IPhonePlayer;
        }
    }
}
