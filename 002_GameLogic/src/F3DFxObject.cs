/*
 * Wraps a prefab instance whose IF3DMono component must be told about its lifetime: the
 * constructor creates the object and calls OnSpawned, and Destroy calls OnDespawned before
 * destroying it.
 */
using System;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class F3DFxObject : IFxObject
    {
        public readonly GameObject GameObject;
        public F3DFxObject(string prefab)
        {
            GameObject = RenderHelper.CreateGameObject(prefab);
            var f3dMono = GameObject.GetComponent<IF3DMono>();
            // A prefab without an IF3DMono component is rejected with an exception that names the
            // prefab.
            if (f3dMono == null)
            {
                throw new Exception(String.Format("Prefab {0} has no component IF3DMono", prefab.Envelope()));
            }
            f3dMono.OnSpawned();
        }
        public void Destroy()
        {
            var f3dMono = GameObject.GetComponent<IF3DMono>();
            if (f3dMono == null)
            {
                throw new Exception(String.Format("Gameobject {0} has no component IF3DMono", GameObject.name.Envelope()));
            }
            f3dMono.OnDespawned();
            RenderHelper.DestroyGameObject(GameObject);
        }
    }
}
