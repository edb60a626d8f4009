// Stand-in for the Unity engine: position, angles and the parent and child links of an object.
// World values add the parent's to the local ones; rotation does not turn child positions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] private Transform parentTransform;
        [NonSerialized] private readonly List<Transform> children = new List<Transform>();
        [NonSerialized] private Vector3 localAngles;

        public Vector3 localPosition;

        public Transform parent { get { return parentTransform; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 localEulerAngles
        {
            get { return localAngles; }
            set { localAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Vector3 eulerAngles
        {
            get { return parentTransform == null ? localAngles : Add(parentTransform.eulerAngles, localAngles); }
            set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        /// <summary>Keeps the world position and angles, as the engine does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position, worldAngles = eulerAngles;
            Attach(newParent);
            position = worldPosition;
            eulerAngles = worldAngles;
            if (newParent != null && newParent.gameObject.asset) Engine.MakeAsset(gameObject);
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        /// <summary>
        /// Matches direct children by exact name only; Unity's Find also follows a slash-separated
        /// path.
        /// </summary>
        public Transform FindChild(string name) { return children.Find(child => child.name == name); }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        private static Vector3 Add(Vector3 a, Vector3 b)
        {
            return new Vector3(Wrap(a.x + b.x), Wrap(a.y + b.y), Wrap(a.z + b.z));
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }
    }
}
