using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Effect objects made from the Forge3d prefabs.
    /// </summary>
    public static class F3DHelper
    {
        public static IFxObject CreateFireworks(int type, GameObject parent, Vector3 localOffset)
        {
            var fxObject = new SimpleFxObject("Forge3d/Fireworks" + type);
            fxObject.Transform.SetParent(parent.transform, false);
            fxObject.Transform.localPosition = localOffset;
            return fxObject;
        }

        /// <summary>
        /// Without a parent the effect stands at the world position.
        /// </summary>
        public static IFxObject CreateStarScatter(int type, GameObject parent, Vector3 worldPosition)
        {
            var fxObject = new SimpleFxObject("Forge3d/StarScatter" + type);
            if (parent != null)
            {
                fxObject.Transform.SetParent(parent.transform, false);
            }
            fxObject.Transform.position = worldPosition;
            return fxObject;
        }
    }
}
