/*
 * Carries a shift as a PuzzleSimple effect. It holds a map from RightCoord indices to RealCoord
 * indices, a Vector3 position offset, and one extra RightCoord and RealCoord pair kept apart from
 * the map.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class ShiftFxProcess : FxProcess
    {
        public readonly Dictionary<Index2<RightCoord>, Index2<RealCoord>> Dictionary;
        public readonly Vector3 PositionDelta;
        public readonly Index2<RightCoord> AdditionalRightCoord;
        public readonly Index2<RealCoord> AdditionalRealCoord;

        public ShiftFxProcess(
            Dictionary<Index2<RightCoord>, Index2<RealCoord>> dictionary,
            Vector3 positionDelta, 
            Index2<RightCoord> additionalRightCoord,
            Index2<RealCoord> additionalRealCoord): base(GroupType.PuzzleSimple)
        {
            // The caller's dictionary is stored by reference, so later changes to it show here.
            Dictionary = dictionary;
            PositionDelta = positionDelta;
            AdditionalRealCoord = additionalRealCoord;
            AdditionalRightCoord = additionalRightCoord;
        }
    }
}
