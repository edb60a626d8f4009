// Stand-in for the Unity engine: the base of every engine object, with the engine's null
// semantics (a destroyed object equals null) and Instantiate, Destroy and DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object obj) { return !(obj is null) && !obj.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            // Marks the root of the object's tree, where Unity works only on a root object or
            // components on it.
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            Transform root = gameObject.transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.persistent = true;
        }

        /// <summary>
        /// Copies the whole tree of original with every component's field values; references that
        /// pointed into the original tree point at the matching parts of the copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component component && !(component is Transform))
                    CopyFields(component, (Component)pair.Value, map);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.AwakeTree(copy);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.Attach(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component component in source.components)
            {
                if (component is Transform) continue;
                Component created = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(created, false);
                map[component] = created;
            }
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied here unless marked NonSerialized; Unity's copy
                    // takes only public fields and those marked SerializeField.
                    if ((field.Attributes & FieldAttributes.NotSerialized) == 0)
                        field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj && map.TryGetValue(obj, out Object mapped)) return mapped;
            // Only one-dimensional arrays are copied; a List field is shared with the original
            // here, while Unity gives the clone its own list.
            if (value is Array array && array.Rank == 1)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }
}
