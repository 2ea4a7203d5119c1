using UnityEngine;

namespace GameLogic
{
    public static class OrientationHelper
    {
        /// <summary>
        /// Only mobile screens turn; elsewhere this does nothing.
        /// </summary>
        public static void SetScreenOrientationToLandscape()
        {
            if (PlatformHelper.IsMobile())
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
        }
    }
}
