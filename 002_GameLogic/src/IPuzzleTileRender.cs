/*
 * A drawn puzzle tile: its GameObject, current position and current rotation.
 */
using UnityEngine;

namespace GameLogic
{
    public interface IPuzzleTileRender
    {
        GameObject GameObject { get; }
        Vector3 CurrentPosition { get; }
        Quaternion CurrentRotation { get; }
    }
}
