// Stand-in for the engine: an object's position, rotation, scale, parent and children in order.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform ParentTransform;
        internal List<Transform> Children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public int childCount => Children.Count;

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list here, while Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => Children[index];

        public Transform parent
        {
            get { return ParentTransform; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Keeps the world position, rotation and scale, as the engine does.
        /// </summary>
        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// The object goes last among its new siblings; with worldPositionStays false the local
        /// values stay instead.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = LossyScale;
            bool keptOnLoad = Root.Owner.KeptOnLoad;
            if (!(ParentTransform is null))
            {
                ParentTransform.Children.Remove(this);
            }
            ParentTransform = parent;
            if (parent is null)
            {
                Owner.KeptOnLoad = keptOnLoad;
            }
            else
            {
                parent.Children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = parent is null ? Vector3.one : parent.LossyScale;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
        }

        /// <summary>
        /// The index is clamped to the siblings; a root object keeps its place.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (ParentTransform is null)
            {
                return;
            }
            List<Transform> siblings = ParentTransform.Children;
            siblings.Remove(this);
            siblings.Insert(System.Math.Clamp(index, 0, siblings.Count), this);
        }

        public Vector3 position
        {
            get { return ParentTransform is null ? localPosition : ParentTransform.localToWorldMatrix.MultiplyPoint3x4(localPosition); }
            set { localPosition = ParentTransform is null ? value : ParentTransform.worldToLocalMatrix.MultiplyPoint3x4(value); }
        }

        public Quaternion rotation
        {
            get { return ParentTransform is null ? localRotation : ParentTransform.rotation * localRotation; }
            set { localRotation = ParentTransform is null ? value : Quaternion.Inverse(ParentTransform.rotation) * value; }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
                return ParentTransform is null ? local : ParentTransform.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.InverseTRS(localPosition, localRotation, localScale);
                return ParentTransform is null ? local : local * ParentTransform.worldToLocalMatrix;
            }
        }

        public Vector3 TransformPoint(Vector3 position) => localToWorldMatrix.MultiplyPoint3x4(position);

        public Vector3 InverseTransformPoint(Vector3 position) => worldToLocalMatrix.MultiplyPoint3x4(position);

        /// <summary>
        /// Internal here, while Unity exposes the topmost ancestor as the public root property.
        /// </summary>
        internal Transform Root => ParentTransform is null ? this : ParentTransform.Root;

        /// <summary>
        /// The product of the scales up to the root (rotations left out, as in the engine's lossy
        /// scale).
        /// </summary>
        internal Vector3 LossyScale
        {
            get
            {
                Vector3 parentScale = ParentTransform is null ? Vector3.one : ParentTransform.LossyScale;
                return new Vector3(localScale.x * parentScale.x, localScale.y * parentScale.y, localScale.z * parentScale.z);
            }
        }

        internal void CopyLocalTo(Transform target)
        {
            target.localPosition = localPosition;
            target.localRotation = localRotation;
            target.localScale = localScale;
        }

        /// <summary>
        /// Puts target in this transform's place: same object, parent, children and local values.
        /// </summary>
        internal void MoveInto(Transform target)
        {
            CopyLocalTo(target);
            target.Owner = Owner;
            target.ParentTransform = ParentTransform;
            target.Children = Children;
            foreach (Transform child in Children)
            {
                child.ParentTransform = target;
            }
            if (!(ParentTransform is null))
            {
                ParentTransform.Children[ParentTransform.Children.IndexOf(this)] = target;
            }
            Owner.Components[0] = target;
            Destroyed = true;
        }

        private static float Divide(float value, float by) => by == 0f ? value : value / by;
    }
}
