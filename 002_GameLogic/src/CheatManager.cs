using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Developer cheats. Left Ctrl + Left Shift + C switches cheats on and off; Left Ctrl + Left
    /// Shift + S switches super cheats on (with cheats) and off.
    /// </summary>
    public class CheatManager
    {
        public bool CheatEnabled { get; private set; }

        public bool SuperCheatEnabled { get; private set; }

        public void OnUpdate(float elapse)
        {
            if (!Input.GetKey(KeyCode.LeftControl) || !Input.GetKey(KeyCode.LeftShift))
            {
                return;
            }
            if (Input.GetKeyDown(KeyCode.C))
            {
                CheatEnabled = !CheatEnabled;
                SuperCheatEnabled = false;
            }
            if (Input.GetKeyDown(KeyCode.S))
            {
                SuperCheatEnabled = !SuperCheatEnabled;
                CheatEnabled = CheatEnabled || SuperCheatEnabled;
            }
        }

        /// <summary>
        /// True while cheats are on and the key is held.
        /// </summary>
        public bool GetCheatKey(KeyCode key)
        {
            return CheatEnabled && Input.GetKey(key);
        }

        /// <summary>
        /// Draws the state's cheat buttons while cheats are on; true when a cheat changed what the
        /// state shows.
        /// </summary>
        public bool OnGui(State state)
        {
            return CheatEnabled && state.OnCheatGui();
        }
    }
}
