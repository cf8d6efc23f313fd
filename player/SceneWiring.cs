// The player's one scene helper: builds objects and gives every unset inspector reference a blank object, as a scene would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class SceneWiring
    {
        private static readonly Dictionary<Type, Type> Concrete = new Dictionary<Type, Type>
        {
            { typeof(UITweener), typeof(TweenAlpha) },
            { typeof(UIRect), typeof(UIWidget) },
            { typeof(Collider), typeof(BoxCollider) },
            { typeof(Renderer), typeof(MeshRenderer) },
            { typeof(Component), typeof(Transform) },
            { typeof(Behaviour), typeof(UIWidget) },
            { typeof(MonoBehaviour), typeof(UIWidget) }
        };

        public static GameObject Obj(string Name, GameObject Parent)
        {
            GameObject Go = new GameObject(Name);
            if (Parent != null)
            {
                // Passing false keeps the child's local position, rotation and scale at their
                // defaults, so it sits on its parent. The layer is copied so that layer-masked
                // cameras and raycasts treat it like the parent.
                Go.transform.SetParent(Parent.transform, false);
                Go.layer = Parent.layer;
            }
            return Go;
        }

        /// <summary> A prefab is built inactive, so no message runs on it, and sealed with Seal once done. </summary>
        public static GameObject Prefab(string Name)
        {
            GameObject Go = new GameObject(Name);
            // Deactivating before any component is added defers their wake-up messages until Seal
            // activates the object.
            Go.SetActive(false);
            return Go;
        }

        public static GameObject Seal(GameObject Prefab)
        {
            // The prefab is passed to Engine.MakePrefab while still inactive, and only then
            // switched on.
            Engine.MakePrefab(Prefab);
            Prefab.SetActive(true);
            return Prefab;
        }

        public static T Child<T>(GameObject Parent, string Name) where T : Component
        {
            return Obj(Name, Parent).AddComponent<T>();
        }

        public static UILabel Label(GameObject Parent, string Name, string Text = "")
        {
            UILabel Result = Child<UILabel>(Parent, Name);
            Result.text = Text;
            return Result;
        }

        public static T Tween<T>(GameObject Go, float Duration = 0.3f) where T : UITweener
        {
            // An existing tweener of the same type is reused rather than duplicated, so calling
            // this twice on one object only updates its duration.
            T Result = Go.GetComponent<T>();
            if (Result == null)
            {
                Result = Go.AddComponent<T>();
            }
            Result.duration = Duration;
            // Disabled so the tween does not play as soon as the scene activates; the game starts
            // it when needed.
            Result.enabled = false;
            return Result;
        }

        /// <summary> Fills every unset reference field of the game's components under Root. </summary>
        public static void FillTree(GameObject Root)
        {
            // Passing true includes scripts on inactive children, such as hidden popups and
            // screens.
            foreach (MonoBehaviour Script in Root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                // Only scripts whose type is declared in GameManager's assembly are filled. Each
                // one's own GameObject is the owner, so its blanks become its children.
                if (Script.GetType().Assembly == typeof(GameManager).Assembly)
                {
                    FillObject(Script, Script.gameObject);
                }
            }
        }

        public static void FillObject(object Target, GameObject Owner)
        {
            // Walks from the runtime type up through its base classes, stopping before
            // MonoBehaviour or object. DeclaredOnly makes each field come up once, at the class
            // that declares it.
            for (Type T = Target.GetType(); T != null && T != typeof(MonoBehaviour) && T != typeof(object); T = T.BaseType)
            {
                foreach (FieldInfo Field in T.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Mirrors the inspector's rules: readonly fields, and non-public fields
                    // without SerializeField, are skipped.
                    if (Field.IsInitOnly || (!Field.IsPublic && Field.GetCustomAttribute<SerializeField>() == null))
                    {
                        continue;
                    }
                    if (Field.GetCustomAttribute<NonSerializedAttribute>() != null || Field.GetCustomAttribute<HideInInspector>() != null)
                    {
                        continue;
                    }
                    Type FieldType = Field.FieldType;
                    object Value = Field.GetValue(Target);
                    if (typeof(UnityEngine.Object).IsAssignableFrom(FieldType))
                    {
                        // The cast lets Unity's own equality decide emptiness. A null Blank
                        // result, from an abstract or constructorless type, leaves the field
                        // unset.
                        if (Value as UnityEngine.Object == null)
                        {
                            UnityEngine.Object Made = Blank(FieldType, Field.Name, Owner);
                            if (Made != null)
                            {
                                Field.SetValue(Target, Made);
                            }
                        }
                    }
                    else if (IsOwnData(FieldType))
                    {
                        if (Value == null)
                        {
                            // Needs a parameterless constructor. The new instance is filled
                            // recursively with the same owner, so its blanks hang off the same
                            // GameObject.
                            Value = Activator.CreateInstance(FieldType);
                            Field.SetValue(Target, Value);
                        }
                        FillObject(Value, Owner);
                    }
                    else if (Value is IList && FieldType.IsGenericType && IsOwnData(FieldType.GetGenericArguments()[0]))
                    {
                        // Only items already in the list are filled; an empty or null list gets no
                        // entries.
                        foreach (object Item in (IList)Value)
                        {
                            if (Item != null)
                            {
                                FillObject(Item, Owner);
                            }
                        }
                    }
                }
            }
        }

        private static bool IsOwnData(Type T)
        {
            // A class counts as the game's data only when it is [Serializable], comes from
            // GameManager's assembly and is not itself a Unity object.
            return T.IsClass && T.Assembly == typeof(GameManager).Assembly && T.GetCustomAttribute<SerializableAttribute>() != null
                && !typeof(UnityEngine.Object).IsAssignableFrom(T);
        }

        public static UnityEngine.Object Blank(Type FieldType, string Name, GameObject Owner)
        {
            if (FieldType == typeof(GameObject))
            {
                return Obj(Name, Owner);
            }
            if (FieldType == typeof(Transform))
            {
                return Obj(Name, Owner).transform;
            }
            // Component types other than Transform each get a fresh child object holding the
            // concrete component, named after the field.
            if (typeof(Component).IsAssignableFrom(FieldType))
            {
                Type Made = ConcreteOf(FieldType);
                if (Made == null)
                {
                    return null;
                }
                Component Result = Obj(Name, Owner).AddComponent(Made);
                if (Result is UITweener)
                {
                    ((UITweener)Result).enabled = false;
                }
                return Result;
            }
            if (FieldType.IsAbstract)
            {
                return null;
            }
            // Any remaining Unity object type, such as a material or asset, is built with its
            // parameterless constructor, public or not. Without one the field is left unset.
            ConstructorInfo Ctor = FieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (Ctor == null)
            {
                return null;
            }
            UnityEngine.Object Asset = (UnityEngine.Object)Ctor.Invoke(null);
            Asset.name = Name;
            return Asset;
        }

        private static Type ConcreteOf(Type T)
        {
            Type Found;
            if (!T.IsAbstract)
            {
                return T;
            }
            if (Concrete.TryGetValue(T, out Found))
            {
                return Found;
            }
            // With no table entry, the first non-abstract subtype found in T's own assembly is
            // used. GetTypes promises no order, so which subtype wins is not fixed.
            foreach (Type Candidate in T.Assembly.GetTypes())
            {
                if (!Candidate.IsAbstract && T.IsAssignableFrom(Candidate))
                {
                    return Candidate;
                }
            }
            return null;
        }

        /// <summary> A list indexed by an enum gets one entry per value. </summary>
        public static void PerValue<TItem>(List<TItem> List, Type EnumType, Func<string, TItem> Make)
        {
            // Clearing first makes repeated calls replace rather than append. GetNames returns
            // names sorted by their underlying values, so item i belongs to the i-th smallest
            // value. That index equals the value only when the values run 0, 1, 2 and so on.
            List.Clear();
            foreach (string Name in Enum.GetNames(EnumType))
            {
                List.Add(Make(Name));
            }
        }
    }
}
