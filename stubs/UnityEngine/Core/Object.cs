// Stand-in of Unity's Object for the headless build: null semantics for destroyed objects, Instantiate (deep copy) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] static int nextId;
        [NonSerialized] readonly int id = ++nextId;
        string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().Name + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => id;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, true, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.QueueDestroy(obj, t);
        }
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type) => Engine.FindObjects(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindObjects(typeof(T)).Cast<T>().ToArray();
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>Instantiate: copies a GameObject tree with its components' fields, re-pointing references inside the tree.</summary>
    static class Cloner
    {
        public static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CopyTree(srcGo, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map, c.GetType().Assembly == typeof(Object).Assembly);
            clone.name = srcGo.name + "(Clone)";
            var t = clone.transform;
            Vector3 worldPos = position ?? srcGo.transform.localPosition;
            Quaternion worldRot = rotation ?? srcGo.transform.localRotation;
            if (parent != null)
            {
                t.SetParentRaw(parent);
                if (position.HasValue || worldPositionStays) { t.position = worldPos; t.rotation = worldRot; }
                else { t.localPosition = worldPos; t.localRotation = worldRot; }
            }
            else { t.localPosition = worldPos; t.localRotation = worldRot; }
            Engine.Activate(clone);
            return original is GameObject ? clone : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform, true);
            map[src] = go;
            go.layer = src.layer; go.tag = src.tag; go.activeSelfRaw = src.activeSelf;
            map[src.transform] = go.transform;
            CopyFields(src.transform, go.transform, map, true);
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachRaw(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children)
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform.SetParentRaw(go.transform);
            }
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new();
        static FieldInfo[] Fields(Type t, bool all)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(t, out var f)) return f;
                var list = new List<FieldInfo>();
                for (var ty = t; ty != null && ty != typeof(Object); ty = ty.BaseType)
                    foreach (var fi in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (fi.IsNotSerialized || fi.IsInitOnly && !IsEngine(fi.DeclaringType)) continue;
                        if (typeof(Delegate).IsAssignableFrom(fi.FieldType)) continue;
                        bool engine = IsEngine(fi.DeclaringType);
                        if (!engine && !fi.IsPublic && fi.GetCustomAttribute<SerializeField>() == null) continue;
                        list.Add(fi);
                    }
                list.Add(typeof(Object).GetField("m_Name", BindingFlags.Instance | BindingFlags.NonPublic));
                return fieldCache[t] = list.ToArray();
            }
        }
        static bool IsEngine(Type t) => t.Assembly == typeof(Object).Assembly;

        public static void CopyFields(object src, object dst, Dictionary<object, object> map, bool engineType)
        {
            foreach (var f in Fields(src.GetType(), engineType))
            {
                var v = f.GetValue(src);
                if (engineType || Copyable(v)) f.SetValue(dst, CopyValue(v, f.FieldType, map));
            }
        }

        static object CopyValue(object v, Type declared, Dictionary<object, object> map)
        {
            if (v == null) return typeof(Events.UnityEventBase).IsAssignableFrom(declared) && !declared.IsAbstract ? Activator.CreateInstance(declared) : null;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Events.UnityEventBase) return Activator.CreateInstance(t);
            if (v is Array arr)
            {
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), t.GetElementType(), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                var et = t.GetGenericArguments()[0];
                foreach (var e in (IList)v) nl.Add(CopyValue(e, et, map));
                return nl;
            }
            if (t.IsValueType && IsEngine(t)) return v;
            if (t.IsSerializable || t.GetCustomAttribute<SerializableAttribute>() != null)
            {
                if (t.IsValueType) { var boxed = v; var copy = Activator.CreateInstance(t); CopyPlain(boxed, copy, map); return copy; }
                if (map.TryGetValue(v, out var done)) return done;
                var nc = Activator.CreateInstance(t, true);
                map[v] = nc;
                CopyPlain(v, nc, map);
                return nc;
            }
            return v;
        }
        // Unity keeps only serialized state: a value of another class keeps the copy's own initial value.
        static bool Copyable(object v)
        {
            if (v == null) return true;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Object || v is Array || t.IsValueType) return true;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return true;
            return v is Events.UnityEventBase || t.GetCustomAttribute<SerializableAttribute>() != null;
        }
        static void CopyPlain(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in src.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map));
        }
    }
}
