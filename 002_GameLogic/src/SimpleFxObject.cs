/*
 * Owns one game object created from a prefab path, exposes its transform and destroys it on
 * Destroy; BonusFxObject and TrailFlashFxObject build on it.
 */
using UnityEngine;

namespace GameLogic
{
    public class SimpleFxObject : IFxObject
    {
        public readonly GameObject GameObject;
        public SimpleFxObject(string prefab)
        {
            GameObject = RenderHelper.CreateGameObject(prefab);
        }
        public Transform Transform { get { return GameObject.transform; } }

        public void Destroy()
        {
            RenderHelper.DestroyGameObject(GameObject);
        }
    }
}
