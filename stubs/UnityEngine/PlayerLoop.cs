// Stand-in for the Unity engine (UnityEngine), written for this project because Unity can't be had here:
// the engine's own part that the host drives. The scene, prefab assets, Instantiate (a prefab's hierarchy
// copied with its components' serialized fields, references inside the copy pointing at the copy), Destroy
// at the end of the frame, and the frame itself: Update on the behaviours that were active when it began,
// then one step of each coroutine. An exception in a script is logged, as Unity's console does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static List<GameObject> myObjects = new List<GameObject>();
        static List<(MonoBehaviour owner, IEnumerator routine, int frame)> myCoroutines = new List<(MonoBehaviour, IEnumerator, int)>();
        static List<GameObject> myDestroyed = new List<GameObject>();
        static int myCreated;
        static int myFrame;

        public static readonly List<string> Log = new List<string>();

        public static IEnumerable<GameObject> SceneObjects => myObjects.Where(g => !g.isAsset && !g.destroyed);
        public static bool Animating => myCoroutines.Count > 0;

        public static void Reset()
        {
            myObjects = new List<GameObject>();
            myCoroutines.Clear();
            myDestroyed.Clear();
            Log.Clear();
            Input.mouseDown = false;
        }

        internal static int Register(GameObject gameObject)
        {
            myObjects.Add(gameObject);
            return ++myCreated;
        }

        // takes a built hierarchy out of the scene: a prefab asset, only copied by Instantiate
        public static void MakeAsset(GameObject root)
        {
            root.isAsset = true;
            foreach (Transform child in root.transform.children)
            {
                MakeAsset(child.gameObject);
            }
        }

        public static int Order(GameObject gameObject) => gameObject.order;

        /// <summary>one frame; input (a button press) runs inside it, before the Updates</summary>
        public static void RunFrame(float deltaTime, Action input = null)
        {
            myFrame++;
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviours = SceneObjects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            if (input != null)
            {
                Guard(input);
            }
            // Only Update is called; unlike Unity, no Awake, Start or LateUpdate ever runs.
            foreach (MonoBehaviour behaviour in behaviours)
            {
                MethodInfo update = FindMethod(behaviour.GetType(), "Update");
                if (update != null && behaviour != null && behaviour.gameObject.activeInHierarchy)
                {
                    Guard(() => update.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null));
                }
            }
            foreach (var coroutine in myCoroutines.ToList())
            {
                if (coroutine.owner == null)
                {
                    myCoroutines.Remove(coroutine);
                }
                else if (coroutine.frame < myFrame)
                {
                    Guard(() => Step(coroutine));
                }
            }
            Input.mouseDown = false;
            foreach (GameObject gameObject in myDestroyed.ToList())
            {
                MarkDestroyed(gameObject);
                gameObject.transform.parent?.children.Remove(gameObject.transform);
            }
            myDestroyed.Clear();
        }

        /// <summary>one frame in which the left mouse button went down at this screen point</summary>
        public static void Click(Vector3 screenPoint, float deltaTime)
        {
            Input.mousePosition = screenPoint;
            Input.mouseDown = true;
            RunFrame(deltaTime);
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Log.Add(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        static MethodInfo FindMethod(Type type, string methodName)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, Declared, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = (owner, routine, myFrame);
            myCoroutines.Add(coroutine);
            Step(coroutine);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            myCoroutines.RemoveAll(c => c.owner == owner);
        }

        static void Step((MonoBehaviour owner, IEnumerator routine, int frame) coroutine)
        {
            bool more = false;
            try
            {
                // The yielded value is ignored, so every routine resumes on the next frame, unlike
                // Unity, which honours wait instructions.
                more = coroutine.routine.MoveNext();
            }
            finally
            {
                if (!more)
                {
                    myCoroutines.Remove(coroutine);
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            // A component passed here destroys its whole GameObject, unlike Unity, which removes
            // only that component.
            GameObject gameObject = obj as GameObject ?? ((Component)obj).gameObject;
            if (!myDestroyed.Contains(gameObject))
            {
                myDestroyed.Add(gameObject);
            }
        }

        static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.destroyed = true;
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in gameObject.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, copies);
            copy.name = source.name + "(Clone)";
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(Declared))
                    {
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        {
                            field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), copies));
                        }
                    }
                }
            }
            return (T)copies[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.parent = parent;
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.AddComponent((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj && copies.TryGetValue(obj, out Object copy))
            {
                return copy;
            }
            // Only arrays are copied element by element; a serialized List stays shared with the
            // original, unlike Unity, which copies it.
            if (value is Array array)
            {
                var arrayCopy = (Array)array.Clone();
                for (int i = 0; i < arrayCopy.Length; i++)
                {
                    arrayCopy.SetValue(CopyValue(arrayCopy.GetValue(i), copies), i);
                }
                return arrayCopy;
            }
            return value;
        }
    }
}
