// Stand-in for the engine: an orthographic camera looking along its local z axis.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private const float NearClipPlane = 0.3f;

        /// <summary>
        /// Half the height of the view, in world units.
        /// </summary>
        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// The first enabled camera on an active object of the loaded scenes, or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                return GameObject.All
                    .Where(gameObject => gameObject.activeInHierarchy)
                    .SelectMany(gameObject => gameObject.Components.OfType<Camera>())
                    .FirstOrDefault(camera => camera.enabled);
            }
        }

        /// <summary>
        /// In pixels from the bottom left of the screen; z is the distance in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                (local.x / HalfWidth + 1f) * 0.5f * Screen.width,
                (local.y / orthographicSize + 1f) * 0.5f * Screen.height,
                local.z);
        }

        /// <summary>
        /// Starts on the near plane under the screen point and runs along the view.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            var local = new Vector3(
                (position.x / Screen.width * 2f - 1f) * HalfWidth,
                (position.y / Screen.height * 2f - 1f) * orthographicSize,
                NearClipPlane);
            Quaternion rotation = transform.rotation;
            return new Ray(transform.position + rotation * local, rotation * Vector3.forward);
        }

        private float HalfWidth => orthographicSize * Screen.width / Screen.height;
    }
}
