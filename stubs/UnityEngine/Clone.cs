// Stand-in for the Unity engine: Instantiate and the serialization rules it copies by (public or
// [SerializeField] fields; arrays, lists and [Serializable] classes by value; references into the
// copied hierarchy remapped to the copies; null strings, arrays, lists and serializable classes
// filled in, as Unity's deserializer leaves them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // Unity's rules read [Serializable] and [NonSerialized]

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>
        /// Nested serializable values are cut off after 7 levels here, while Unity's serializer
        /// goes down to a depth of 10.
        /// </summary>
        const int MaxDepth = 7;
        static readonly Assembly engine = typeof(Cloner).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                return original.CloneAsset();
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> copied = new List<Component>();
            Engine.EnterBuild();
            GameObject root;
            try
            {
                root = CopyTree(source, map, copied);
                foreach (Component c in copied)
                {
                    Component copy = (Component)map[c];
                    foreach (FieldInfo f in SerializedFields(c.GetType()))
                    {
                        f.SetValue(copy, CloneValue(f.GetValue(c), f.FieldType, map, 0));
                    }
                }
                root.name = source.name + "(Clone)";
                Transform t = root.transform;
                if (position.HasValue)
                {
                    // When a position is given, the parent argument is not applied, unlike Unity's
                    // Instantiate overload taking both, which parents the copy and still places it
                    // at the given world pose.
                    t.m_LocalPosition = position.Value;
                    t.m_LocalRotation = rotation.Value;
                }
                else if (parent != null)
                {
                    t.SetParent(parent, false);
                }
                else if (source.transform.parent != null)
                {
                    t.m_LocalPosition = source.transform.position;
                    t.m_LocalRotation = source.transform.rotation;
                }
            }
            finally
            {
                Engine.LeaveBuild();
            }
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<Component> copied)
        {
            Transform t = (Transform)Activator.CreateInstance(source.transform.GetType(), true);
            GameObject go = new GameObject(source.name, t);
            go.m_Active = source.m_Active;
            go.m_Tag = source.m_Tag;
            map[source] = go;
            foreach (Component c in source.components.ToArray())
            {
                if (c.destroyed)
                {
                    continue;
                }
                Component copy = c == source.transform ? t : (Component)Activator.CreateInstance(c.GetType(), true);
                copied.Add(c);
                map[c] = copy;
                if (copy != t)
                {
                    copy.m_GameObject = go;
                    go.components.Add(copy);
                    if (copy is MonoBehaviour mb)
                    {
                        Engine.AddedByCopy(mb);
                    }
                }
            }
            foreach (Transform child in source.transform.m_Children.ToArray())
            {
                GameObject childCopy = CopyTree(child.gameObject, map, copied);
                childCopy.transform.m_Parent = t;
                t.m_Children.Add(childCopy.transform);
            }
            return go;
        }

        /// Unity fills a serialized field left null: "" for a string, an empty array or list, a new
        /// instance of a serializable class.
        internal static void Normalize(Component c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) == null)
                {
                    f.SetValue(c, Empty(f.FieldType, 0));
                }
            }
        }

        static object Empty(Type t, int depth)
        {
            if (t == typeof(string))
            {
                return "";
            }
            if (t.IsArray)
            {
                return Array.CreateInstance(t.GetElementType(), 0);
            }
            if (IsList(t))
            {
                return Activator.CreateInstance(t);
            }
            if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && depth < MaxDepth)
            {
                object o = Create(t);
                foreach (FieldInfo f in SerializedFields(t))
                {
                    if (f.GetValue(o) == null)
                    {
                        f.SetValue(o, Empty(f.FieldType, depth + 1));
                    }
                }
                return o;
            }
            return null;
        }

        static object CloneValue(object v, Type declared, Dictionary<object, object> map, int depth)
        {
            if (v == null)
            {
                return Empty(declared, depth);
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            if (v is Delegate d)
            {
                return Rebind(d, map);
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string)
            {
                return v;
            }
            if (t.IsArray)
            {
                Array a = (Array)v;
                Type e = t.GetElementType();
                Array r = Array.CreateInstance(e, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    r.SetValue(CloneValue(a.GetValue(i), e, map, depth + 1), i);
                }
                return r;
            }
            if (IsList(t))
            {
                Type e = t.GetGenericArguments()[0];
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    r.Add(CloneValue(item, e, map, depth + 1));
                }
                return r;
            }
            FieldInfo[] fields = SerializedFields(t);
            if (t.IsValueType && fields.All(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum))
            {
                return v;
            }
            if (depth >= MaxDepth)
            {
                return t.IsValueType ? v : null;
            }
            object copy = t.IsValueType ? RuntimeHelpers.GetUninitializedObject(t) : Create(t);
            foreach (FieldInfo f in fields)
            {
                f.SetValue(copy, CloneValue(f.GetValue(v), f.FieldType, map, depth + 1));
            }
            return copy;
        }

        /// A listener whose target is in the copied hierarchy is bound to the copy.
        static Delegate Rebind(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                Delegate p = part;
                if (part.Target is Object target && map.TryGetValue(target, out object copy))
                {
                    p = Delegate.CreateDelegate(part.GetType(), copy, part.Method);
                }
                result = Delegate.Combine(result, p);
            }
            return result;
        }

        static object Create(Type t)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (fieldCache)
            {
                if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
                {
                    List<FieldInfo> list = new List<FieldInfo>();
                    for (Type t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (IsSerialized(f))
                            {
                                list.Add(f);
                            }
                        }
                    }
                    fields = list.ToArray();
                    fieldCache[type] = fields;
                }
                return fields;
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
            {
                return false;
            }
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
            {
                return false;
            }
            return IsSerializable(f.FieldType, f.DeclaringType.Assembly == engine);
        }

        static bool IsSerializable(Type t, bool engineField)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t))
            {
                return engineField;
            }
            if (t.IsArray || IsList(t))
            {
                Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                return (!t.IsArray || t.GetArrayRank() == 1) && !e.IsArray && !IsList(e) && IsSerializable(e, engineField);
            }
            if (t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsInterface)
            {
                return false;
            }
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }
    }
}
