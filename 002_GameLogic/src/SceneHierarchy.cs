using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// The scene's shared objects; the menus and puzzles hold one and look nothing up.
    /// </summary>
    public class SceneHierarchy
    {
        /// <summary>
        /// The same mapping as GridHelper.CellCoordShiftToVector3Local.
        /// </summary>
        public static Vector3 CellCoordShiftToVector3Global(Vector2 shift)
        {
            return GridHelper.CellCoordShiftToVector3Local(shift);
        }
    }
}
