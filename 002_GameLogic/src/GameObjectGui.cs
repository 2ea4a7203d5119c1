using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Base of the GUI wrappers: one scene object that the wrapper drives.
    /// </summary>
    public class GameObjectGui
    {
        public readonly GameObject GameObject;

        public GameObjectGui(GameObject gameObject)
        {
            GameObject = gameObject;
        }
    }
}
