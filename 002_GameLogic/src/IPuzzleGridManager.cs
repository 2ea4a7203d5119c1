/*
 * Exposes the puzzle grid's centre GameObject and takes each frame's elapsed time.
 */
using UnityEngine;

namespace GameLogic
{
    public interface IPuzzleGridManager
    {
        GameObject GetCenterGameObject();
        void OnUpdate(float elapse);
    }
}
