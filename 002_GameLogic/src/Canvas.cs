/*
 * Base for wrappers around a scene object; it gives subclasses a way to look up named children
 * through RenderHelper.
 */
using UnityEngine;

namespace GameLogic
{
    public class Canvas
    {
        public readonly GameObject GameObject;

        protected Canvas(GameObject gameObject)
        {
            GameObject = gameObject;
        }

        protected GameObject GetChild(string name)
        {
            return RenderHelper.GetChild(GameObject, name);
        }
    }
}
