using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// Base of the GUI wrappers: one scene object that the wrapper drives. Positions and sizes are
    /// in the canvas' virtual units; real positions are screen pixels.
    /// </summary>
    public class GameObjectGui
    {
        public readonly GameObject GameObject;

        /// <summary>
        /// What SetActive last wrote, starting from the object's own flag.
        /// </summary>
        protected VersionBool ActiveVersion;

        public GameObjectGui(GameObject gameObject)
        {
            GameObject = gameObject;
            ActiveVersion = new VersionBool(gameObject.activeSelf);
        }

        public GameObject GetChild(string name)
        {
            return RenderHelper.GetChild(GameObject, name);
        }

        /// <summary>
        /// Called every frame by many panels; the object is touched only on a change.
        /// </summary>
        public void SetActive(bool active)
        {
            ActiveVersion.Set(active);
            if (ActiveVersion.Changed)
            {
                GameObject.SetActive(active);
            }
        }

        /// <summary>
        /// The object keeps its local layout under the new parent.
        /// </summary>
        public void SetParent(GameObject parent)
        {
            GameObject.transform.SetParent(parent.transform, false);
        }

        public void SetParent(GameObjectGui parent)
        {
            SetParent(parent.GameObject);
        }

        /// <summary>
        /// True once the object was destroyed, for example with its scene.
        /// </summary>
        public bool DoesNotExist()
        {
            return GameObject == null;
        }

        public void Destroy()
        {
            RenderHelper.DestroyGameObject(GameObject);
        }

        public void SetCanvasGroupAlpha(float alpha)
        {
            GetOrAddComponent<CanvasGroup>().alpha = alpha;
        }

        public void SetScale(float x, float y)
        {
            GameObject.transform.localScale = new Vector3(x, y, 1);
        }

        /// <summary>
        /// Degrees around the view axis.
        /// </summary>
        public void SetRotation(float angle)
        {
            GameObject.transform.localRotation = Quaternion.Euler(0, 0, angle);
        }

        public void SetVirtualPosition(Vector2 position)
        {
            GameObject.transform.localPosition = new Vector3(position.x, position.y, GameObject.transform.localPosition.z);
        }

        public Vector2 GetVirtualPosition()
        {
            return GameObject.transform.localPosition;
        }

        public Vector3 GetWorldPosition()
        {
            return GameObject.transform.position;
        }

        public Vector2 GetGlobalRealPosition()
        {
            return GameObject.transform.position;
        }

        public void SetGlobalRealPosition(Vector2 position)
        {
            GameObject.transform.position = new Vector3(position.x, position.y, GameObject.transform.position.z);
        }

        public void SetPosition(XVector2<RealScreenSpace> position)
        {
            SetGlobalRealPosition(new Vector2(position.X, position.Y));
        }

        public Vector2 GetVirtualSize()
        {
            return GetOrAddComponent<RectTransform>().sizeDelta;
        }

        public void SetVirtualSize(Vector2 size)
        {
            GetOrAddComponent<RectTransform>().sizeDelta = size;
        }

        public XVectorDelta2<VirtualScreenSpace> GetVirtualSize2()
        {
            Vector2 size = GetVirtualSize();
            return new XVectorDelta2<VirtualScreenSpace>(size.x, size.y);
        }

        public void SetSize(XVectorDelta2<VirtualScreenSpace> size)
        {
            SetVirtualSize(new Vector2(size.X, size.Y));
        }

        protected T GetOrAddComponent<T>() where T : Component
        {
            T component = GameObject.GetComponent<T>();
            if (component == null)
            {
                component = GameObject.AddComponent<T>();
            }
            return component;
        }
    }
}
