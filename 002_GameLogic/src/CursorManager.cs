using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Shows the game's own cursor or the system one, as the saved setting says; mobile has no
    /// cursor.
    /// </summary>
    public class CursorManager
    {
        private const string CursorTexture = "Gui/Cursor";

        private readonly SettingsManager SettingsManager;

        public CursorManager(SettingsManager settingsManager)
        {
            SettingsManager = settingsManager;
        }

        public bool UseCustomCursor
        {
            get
            {
                return SettingsManager.UseCustomCursor.Value;
            }
            set
            {
                SettingsManager.UseCustomCursor.Value = value;
                Apply();
            }
        }

        /// <summary>
        /// Applied again on entering each state, after its scene has loaded.
        /// </summary>
        public void OnEnter()
        {
            Apply();
        }

        public void OnUpdate(float elapse)
        {
        }

        private void Apply()
        {
            if (PlatformHelper.IsMobile())
            {
                return;
            }
            Cursor.SetCursor(UseCustomCursor ? RenderHelper.LoadTexture(CursorTexture) : null, Vector2.zero, CursorMode.Auto);
        }
    }
}
