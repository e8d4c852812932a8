// Stand-in for the Unity engine: the player loop that sends the scripts their messages, runs their
// coroutines and steps the physics. This class is not Unity's API: it is what the host calls to
// build the scene and to run a frame, and how it delivers key presses and focus changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyQueue = new List<GameObject>();
        internal static List<Action> nextFrame = new List<Action>();
        internal static bool loading, sceneToLoad;
        static Action buildScene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Set by Application.Quit: the host ends its loop.
        /// </summary>
        public static bool quit { get; internal set; }

        /// <summary>
        /// Starts afresh: forgets every object and the engine's state, then builds the scene with the
        /// given method, which SceneManager.LoadScene calls again later.
        /// </summary>
        public static void Launch(Action build)
        {
            foreach (GameObject go in objects.ToArray())
            {
                MarkDestroyed(go);
            }
            destroyQueue.Clear();
            nextFrame.Clear();
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.time = Time.unscaledTime = 0;
            Input.keyDown = KeyCode.None;
            quit = sceneToLoad = Purchasing.UnityPurchasing.approved = false;
            buildScene = build;
            Load();
        }

        /// <summary>
        /// As a scene load: objects are created and wired first, then each active one gets Awake and
        /// OnEnable.
        /// </summary>
        static void Load()
        {
            int first = objects.Count;
            loading = true;
            buildScene();
            loading = false;
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
            {
                if (go.transform.parent == null && go.activeSelf)
                {
                    Activate(go);
                }
            }
            DestroyQueued();
        }

        /// <summary>
        /// One frame of the given real time: Start for new scripts, a physics step, Update, then the
        /// coroutines, then destruction and scene loading.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += seconds;

            foreach (Action action in nextFrame.ToArray())
            {
                nextFrame.Remove(action);
                action();
            }
            foreach (MonoBehaviour b in Scripts())
            {
                if (!b.started && Running(b))
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }
            // Physics here advances once per frame by the scaled frame time, and this loop never
            // sends FixedUpdate. Unity instead steps physics in fixed steps of
            // Time.fixedDeltaTime, possibly several per frame, and sends FixedUpdate before each
            // step.
            if (Time.deltaTime > 0)
            {
                List<Collider> live = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
                foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                {
                    body.Step(Time.deltaTime, live);
                }
            }
            // Only Update is sent each frame. Unity also sends LateUpdate after every Update has
            // run, and no script gets LateUpdate in this stub.
            foreach (MonoBehaviour b in Scripts())
            {
                if (b.started && Running(b))
                {
                    Send(b, "Update");
                }
            }
            Input.keyDown = KeyCode.None;
            foreach (MonoBehaviour b in Scripts())
            {
                foreach (Coroutine c in b.coroutines.ToArray())
                {
                    if (b.coroutines.Contains(c) && c.Ready)
                    {
                        c.Step(b);
                    }
                }
            }
            DestroyQueued();
            if (sceneToLoad)
            {
                sceneToLoad = false;
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.destroyed && go.transform.parent == null && !go.persistent)
                    {
                        DestroyNow(go);
                    }
                }
                Load();
            }
        }

        /// <summary>
        /// The key counts as pressed during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            Input.keyDown = key;
        }

        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour b in Scripts())
            {
                if (Running(b))
                {
                    Send(b, "OnApplicationFocus", focus);
                }
            }
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
        }

        static bool Running(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static Component Add(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour b && !loading && go.activeInHierarchy)
            {
                Wake(b);
            }
            return c;
        }

        internal static void Activate(GameObject go)
        {
            if (loading)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && go.activeInHierarchy)
                {
                    Wake(b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (b.destroyed)
            {
                return;
            }
            if (!b.awake)
            {
                b.awake = true;
                Send(b, "Awake");
            }
            if (!b.onEnabled && Running(b))
            {
                b.onEnabled = true;
                Send(b, "OnEnable");
            }
        }

        /// <summary>
        /// Deactivating an object disables its scripts and stops their coroutines.
        /// </summary>
        internal static void Deactivate(GameObject go)
        {
            if (loading)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Disable(b);
                    b.coroutines.Clear();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (b.onEnabled)
            {
                b.onEnabled = false;
                Send(b, "OnDisable");
            }
        }

        static void DestroyQueued()
        {
            foreach (GameObject go in destroyQueue.ToArray())
            {
                DestroyNow(go);
            }
            destroyQueue.Clear();
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                Deactivate(go);
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b)
                {
                    b.coroutines.Clear();
                }
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>
        /// Copies the whole object with its children and components; fields that point inside the
        /// original point at the copies. An active copy wakes at once.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, Object> map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (Object o in map.Values)
            {
                if (o is Component c)
                {
                    Remap(c, map);
                }
            }
            if (copy.activeSelf)
            {
                Activate(copy);
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<object, Object> map)
        {
            GameObject go = new GameObject(original.name);
            go.tag = original.tag;
            go.active = original.activeSelf;
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            go.transform.SetParent(parent, false);
            foreach (Component c in original.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component k = (Component)c.CloneShallow();
                k.go = go;
                go.components.Add(k);
                if (k is MonoBehaviour b)
                {
                    b.awake = b.started = b.onEnabled = false;
                    b.coroutines = new List<Coroutine>();
                }
                map[c] = k;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, go.transform, map);
            }
            return go;
        }

        static void Remap(Component c, Dictionary<object, Object> map)
        {
            for (Type t = c.GetType(); t.Assembly != typeof(EngineHost).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        f.SetValue(c, mapped);
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out mapped))
                            {
                                copy.SetValue(mapped, i);
                            }
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        /// <summary>
        /// Calls a message by name, at any access level, if the script has it.
        /// </summary>
        internal static object Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
            {
                methods[(type, message)] = m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        internal static void SendAll(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed)
                {
                    Send(b, message, arg);
                }
            }
        }

        internal static void LogException(Exception e)
        {
            Console.Error.WriteLine(e);
        }
    }
}
