// Stand-in for Unity's messaging, cloning and missing-asset handling (not Unity APIs themselves):
// messages by method name through reflection (private methods too), Instantiate's deep clone, and the blank
// placeholders that stand for prefabs and art that cannot be had.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo[] Find(Type type, string name)
        {
            MethodInfo[] found;
            if (s_cache.TryGetValue((type, name), out found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
                if (list.Count > 0) break;
            }
            found = list.ToArray();
            s_cache[(type, name)] = found;
            return found;
        }

        /// <summary>Calls the component's method of that name, with the value when it takes one; says whether one was found.</summary>
        public static bool Call(Component target, string name, object value)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            if (methods.Length == 0) return false;
            MethodInfo m = methods.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? methods[0];
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }

    internal static class Serialized
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Plugins"; }

        /// <summary>The fields Unity would keep in a scene or prefab: public, not [NonSerialized] (no game field
        /// carries [SerializeField]); for the stand-ins' own classes every field that is not [NonSerialized].</summary>
        public static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) continue;
                    if (engine || f.IsPublic) yield return f;
                }
            }
        }
    }

    internal static class Cloner
    {
        public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An object that is neither a game object nor a component, such as a material, comes
            // back as the very same object here, unlike Unity, whose Instantiate makes a copy of
            // it.
            if (source == null) return original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                    foreach (FieldInfo f in Serialized.Fields(from.GetType()))
                        f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            }
            Transform src = source.transform, dst = clone.transform;
            dst.localPosition = src.localPosition; dst.localScale = src.localScale; dst.localRotation = src.localRotation;
            if (position.HasValue) dst.position = position.Value;
            if (rotation.HasValue) dst.rotation = rotation.Value;
            // Only Awake runs on the clone's components here, unlike Unity, which also calls
            // OnEnable on each enabled behaviour right after Awake.
            if (clone.activeInHierarchy) PlayerLoop.AwakeTree(clone);
            return original is Component ? (Object)map[original] : clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.tag = source.tag; clone.layer = source.layer;
            clone.m_activeSelf = source.m_activeSelf; clone.m_blank = source.m_blank;
            map[source] = clone; map[source.transform] = clone.transform;
            if (parent != null)
            {
                clone.transform.m_parent = parent;
                parent.m_children.Add(clone.transform);
                clone.transform.localPosition = source.transform.localPosition;
                clone.transform.localScale = source.transform.localScale;
                clone.transform.localRotation = source.transform.localRotation;
            }
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                clone.m_components.Add(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_children.ToList())
                if (!child.m_destroyed) CloneTree(child.gameObject, clone.transform, map);
            return clone;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            // An array of a primitive element type is not copied here, so the clone and the
            // original share it, unlike Unity, which gives the clone its own copy.
            if (value is Array array && array.GetType().GetElementType() is Type et && !et.IsPrimitive)
            {
                Array copy = Array.CreateInstance(et, array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IDictionary dict && value.GetType().IsGenericType)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry e in dict) copy[e.Key] = Remap(e.Value, map);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in list) copy.Add(Remap(o, map));
                return copy;
            }
            // Any other reference value, such as an instance of a plain serializable class, is
            // shared by the original and the clone here, unlike Unity, whose Instantiate copies
            // such values by value.
            return value;
        }
    }

    /// <summary>Blank placeholders for art and prefabs that cannot be had, and for scene objects the host builds.</summary>
    public static class Blank
    {
        /// <summary>A blank game object: GetComponent makes a blank component of any asked type.</summary>
        public static GameObject Create(string name) { return new GameObject(name) { m_blank = true }; }

        internal static GameObject CreateAsset(string name) { return new GameObject(name, true) { m_blank = true }; }

        internal static Component AddBlankComponent(GameObject host, Type type)
        {
            var made = new List<Component>();
            // Objects it was filled from: the components on the object and the ones above it (the game's own:
            // an engine or plugin component, such as a label, fills nothing).
            var chain = new List<Component>();
            for (Transform t = host.transform; t != null; t = t.parent)
                chain.InsertRange(0, t.gameObject.m_components.Where(x => !(x is Transform) && !x.m_destroyed && !Serialized.IsEngineType(x.GetType())));
            Component c = Make(host, type, chain, made);
            if (!host.m_isAsset)
                foreach (Component m in made) if (m.gameObject.activeInHierarchy) PlayerLoop.AwakeComponent(m);
            return c;
        }

        static Component Make(GameObject host, Type type, List<Component> chain, List<Component> made)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(host);
            host.m_components.Add(c);
            made.Add(c);
            chain = new List<Component>(chain) { c };
            foreach (FieldInfo f in Serialized.Fields(type))
            {
                if (Serialized.IsEngineType(f.DeclaringType)) continue;
                Type ft = f.FieldType;
                object value = f.GetValue(c);
                if (value != null && !(value is Object o && o == null)) continue;
                if (ft == typeof(string)) f.SetValue(c, string.Empty);
                else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                else if (ft == typeof(GameObject)) f.SetValue(c, Child(host, f.Name).gameObject);
                else if (ft == typeof(Transform)) f.SetValue(c, Child(host, f.Name).transform);
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                {
                    Component back = chain.LastOrDefault(x => ft.IsInstanceOfType(x));
                    if (back != null) { f.SetValue(c, back); continue; }
                    GameObject child = Child(host, f.Name);
                    f.SetValue(c, Make(child, ft, chain, made));
                }
                else if (ft.IsAbstract && typeof(Component).IsAssignableFrom(ft))
                {
                    Component back = chain.LastOrDefault(x => ft.IsInstanceOfType(x));
                    if (back != null) f.SetValue(c, back);
                }
            }
            return c;
        }

        /// <summary>A blank child of the object (part of the same prefab when the parent is one).</summary>
        public static GameObject CreateChild(GameObject parent, string name) { return Child(parent, name); }
        public static T CreateChild<T>(GameObject parent, string name) where T : Component { return Child(parent, name).GetComponent<T>(); }

        static GameObject Child(GameObject host, string fieldName)
        {
            GameObject child = new GameObject(fieldName.StartsWith("m_") ? fieldName.Substring(2) : fieldName, host.m_isAsset) { m_blank = true };
            child.transform.m_parent = host.transform;
            host.transform.m_children.Add(child.transform);
            return child;
        }
    }
}
