// Stand-in for UnityEngine.Transform: a parent chain of local position, rotation and scale, with
// world values worked out through the whole chain.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> kids = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position, worldScale = lossyScale;
                Quaternion worldRotation = rotation;
                parentTransform?.kids.Remove(this);
                parentTransform = value;
                value?.kids.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                localScale = Divide(worldScale, value is null ? Vector3.one : value.lossyScale);
            }
        }

        internal void AttachLocal(Transform newParent)
        {
            parentTransform = newParent;
            newParent.kids.Add(this);
        }

        internal void Detach()
        {
            parentTransform?.kids.Remove(this);
            parentTransform = null;
        }

        static float Divide(float a, float b) => b == 0 ? a : a / b;

        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Divide(a.x, b.x), Divide(a.y, b.y), Divide(a.z, b.z));

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform is null ? p : parentTransform.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentTransform is null ? point : parentTransform.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
        }

        /// <summary>Turns by the Euler angles in local space.</summary>
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        /// <summary>
        /// Only the local-space forms of Rotate and Translate exist here; Unity's also take a Space
        /// argument to turn or move in world space.
        /// </summary>
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        /// <summary>Moves along the object's own axes (rotation, not scale), as Unity's default.</summary>
        public void Translate(Vector3 translation) => position = position + rotation * translation;
    }
}
