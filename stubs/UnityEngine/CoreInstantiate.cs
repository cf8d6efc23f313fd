// Stand-in for Unity's Instantiate: copies object trees and their serialized fields (headless; see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MaxDepth = 7;
        private static readonly Dictionary<Type, FieldInfo[]> FieldCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, bool> SerializableCache = new Dictionary<Type, bool>();
        private static readonly Dictionary<Type, bool> PlainCache = new Dictionary<Type, bool>();
        private static readonly Assembly StubAssembly = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, bool placed, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject SourceRoot = original as GameObject;
            if (SourceRoot == null && original is Component)
            {
                SourceRoot = ((Component)original).gameObject;
            }
            if (SourceRoot == null)
            {
                // Any other Object, such as a ScriptableObject, gets a memberwise copy whose
                // reference-typed fields stay shared with the original, whereas Unity copies its
                // serialized data into the clone.
                Object Copy = original.CloneShallow();
                Copy.name = original.name + "(Clone)";
                return Copy;
            }
            Dictionary<Object, Object> Map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> NewComponents = new List<Component>();
            List<Component> OldComponents = new List<Component>();
            GameObject CloneRoot = CopyTree(SourceRoot, Map, OldComponents, NewComponents);
            CloneRoot.name = SourceRoot.name + "(Clone)";
            for (int i = 0; i < NewComponents.Count; i++)
            {
                CopyFields(OldComponents[i], NewComponents[i], NewComponents[i].GetType(), Map, 0);
            }
            foreach (Component Created in NewComponents)
            {
                try
                {
                    Created.Internal_OnCreate();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            Transform Root = CloneRoot.transform;
            Transform SourceTransform = SourceRoot.transform;
            Root.localScale = SourceTransform.localScale;
            if (placed)
            {
                Root.AttachTo(parent);
                Root.position = position;
                Root.rotation = rotation;
            }
            else if (parent != null && worldPositionStays)
            {
                Root.localPosition = SourceTransform.position;
                Root.localRotation = SourceTransform.rotation;
                Root.localScale = SourceTransform.lossyScale;
                Root.SetParent(parent, true);
            }
            else if (parent != null)
            {
                Root.AttachTo(parent);
                Root.localPosition = SourceTransform.localPosition;
                Root.localRotation = SourceTransform.localRotation;
            }
            else
            {
                Root.localPosition = SourceTransform.position;
                Root.localRotation = SourceTransform.rotation;
            }
            if (CloneRoot.activeInHierarchy)
            {
                Engine.RefreshTree(CloneRoot);
            }
            Object Result;
            Map.TryGetValue(original, out Result);
            return Result;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> oldComponents, List<Component> newComponents)
        {
            GameObject Copy = new GameObject(source.name);
            Copy.ActiveSelf = source.ActiveSelf;
            Copy.tag = source.tag;
            Copy.layer = source.layer;
            map[source] = Copy;
            map[source.transform] = Copy.transform;
            Copy.transform.localPosition = source.transform.localPosition;
            Copy.transform.localRotation = source.transform.localRotation;
            Copy.transform.localScale = source.transform.localScale;
            foreach (Component Part in source.Components)
            {
                if (Part is Transform || Part.IsDestroyed)
                {
                    continue;
                }
                Component Created = (Component)Activator.CreateInstance(Part.GetType(), true);
                Created.Attach(Copy);
                Copy.Components.Add(Created);
                Behaviour SourceBehaviour = Part as Behaviour;
                if (SourceBehaviour != null)
                {
                    ((Behaviour)Created).Enabled = SourceBehaviour.Enabled;
                }
                map[Part] = Created;
                oldComponents.Add(Part);
                newComponents.Add(Created);
            }
            foreach (Transform Child in source.transform.Children)
            {
                if (!Child.gameObject.IsDestroyed)
                {
                    GameObject ChildCopy = CopyTree(Child.gameObject, map, oldComponents, newComponents);
                    ChildCopy.transform.AttachTo(Copy.transform);
                }
            }
            return Copy;
        }

        private static bool IsCoreType(Type type)
        {
            return type == typeof(MonoBehaviour) || type == typeof(Behaviour) || type == typeof(Component) || type == typeof(Object) || type == typeof(object);
        }

        private static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] Fields;
            if (!FieldCache.TryGetValue(type, out Fields))
            {
                List<FieldInfo> List = new List<FieldInfo>();
                for (Type T = type; T != null && !IsCoreType(T); T = T.BaseType)
                {
                    bool Stub = T.Assembly == StubAssembly;
                    foreach (FieldInfo Field in T.GetFields(AnyInstance))
                    {
                        if (Field.IsInitOnly || Field.IsNotSerialized)
                        {
                            continue;
                        }
                        if (!Stub && !Field.IsPublic && Field.GetCustomAttribute<SerializeField>() == null)
                        {
                            continue;
                        }
                        if (IsSerializable(Field.FieldType))
                        {
                            List.Add(Field);
                        }
                    }
                }
                Fields = List.ToArray();
                FieldCache[type] = Fields;
            }
            return Fields;
        }

        private static bool IsSerializable(Type type)
        {
            bool Result;
            if (SerializableCache.TryGetValue(type, out Result))
            {
                return Result;
            }
            SerializableCache[type] = false;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || typeof(Object).IsAssignableFrom(type))
            {
                Result = true;
            }
            else if (type.IsArray)
            {
                Result = type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Result = IsSerializable(type.GetGenericArguments()[0]);
            }
            else if (type.IsInterface || type.IsAbstract || type.IsGenericType || typeof(Delegate).IsAssignableFrom(type) || type.IsPointer)
            {
                Result = false;
            }
            else
            {
                Result = type.Assembly == StubAssembly || (type.IsSerializable && type.Assembly != typeof(object).Assembly);
            }
            SerializableCache[type] = Result;
            return Result;
        }

        private static bool IsPlain(Type type)
        {
            bool Result;
            if (PlainCache.TryGetValue(type, out Result))
            {
                return Result;
            }
            Result = true;
            if (!type.IsPrimitive && !type.IsEnum)
            {
                foreach (FieldInfo Field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!Field.FieldType.IsValueType || (Field.FieldType != type && !IsPlain(Field.FieldType)))
                    {
                        Result = false;
                        break;
                    }
                }
            }
            PlainCache[type] = Result;
            return Result;
        }

        private static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo Field in FieldsOf(type))
            {
                Field.SetValue(target, CopyValue(Field.GetValue(source), map, depth));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the clone, while Unity's serializer fills a null array,
            // List or serializable-class field with an empty instance.
            if (value == null)
            {
                return null;
            }
            Object Reference = value as Object;
            if (!ReferenceEquals(Reference, null))
            {
                Object Mapped;
                return map.TryGetValue(Reference, out Mapped) ? Mapped : Reference;
            }
            Type ValueType = value.GetType();
            if (ValueType.IsPrimitive || ValueType.IsEnum || value is string || value is decimal)
            {
                return value;
            }
            // Nesting is cut off at depth seven: a deeper struct is kept as it is, and a deeper
            // array, List or class reference becomes null, while Unity's serializer allows ten
            // levels.
            if (depth >= MaxDepth)
            {
                return ValueType.IsValueType ? value : null;
            }
            Array Source = value as Array;
            if (Source != null)
            {
                Array Copy = Array.CreateInstance(ValueType.GetElementType(), Source.Length);
                for (int i = 0; i < Source.Length; i++)
                {
                    Copy.SetValue(CopyValue(Source.GetValue(i), map, depth + 1), i);
                }
                return Copy;
            }
            if (ValueType.IsGenericType && ValueType.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList Copy = (IList)Activator.CreateInstance(ValueType);
                foreach (object Item in (IList)value)
                {
                    Copy.Add(CopyValue(Item, map, depth + 1));
                }
                return Copy;
            }
            if (ValueType.IsValueType)
            {
                if (IsPlain(ValueType))
                {
                    return value;
                }
                CopyFields(value, value, ValueType, map, depth + 1);
                return value;
            }
            if (!IsSerializable(ValueType))
            {
                return value;
            }
            object Instance;
            try
            {
                Instance = Activator.CreateInstance(ValueType, true);
            }
            catch (MissingMethodException)
            {
                Instance = RuntimeHelpers.GetUninitializedObject(ValueType);
            }
            CopyFields(value, Instance, ValueType, map, depth + 1);
            return Instance;
        }
    }
}
