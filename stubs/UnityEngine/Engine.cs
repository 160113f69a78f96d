// Stand-in for the Unity engine (UnityEngine): the player loop. EngineHost (a host extra, not Unity
// API) runs a frame; Engine keeps the scene, calls the behaviours' messages and runs coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static IReadOnlyList<GameObject> Roots
        {
            get { return Engine.Roots.ToArray(); }
        }

        // One frame: Time, pending Starts, Update, coroutines, LateUpdate, end-of-frame
        // coroutines, deferred destroys, then a pending LoadLevel.
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            if (Engine.InFrame)
            {
                throw new InvalidOperationException("RunFrame was called inside a frame.");
            }
            Engine.InFrame = true;
            try
            {
                Time.frameCount++;
                Time.unscaledDeltaTime = deltaTime;
                Time.deltaTime = deltaTime * Time.timeScale;
                Time.time += Time.deltaTime;
                // realtimeSinceStartup moves by the simulated deltaTime here, not by the wall
                // clock as in Unity, so anything timed on it (AudioSource.isPlaying) follows the
                // frames that are run.
                Time.realtimeSinceStartup += deltaTime;
                Input.BeginFrame();

                // No FixedUpdate, physics step or rendering happens in this frame, unlike Unity's
                // player loop, which runs them between these phases.
                Engine.RunPendingStarts();
                Engine.CallStarted("Update");
                Engine.RunCoroutines(false);
                Engine.CallStarted("LateUpdate");
                Engine.InEndOfFrame = true;
                Engine.RunCoroutines(true);
                Engine.InEndOfFrame = false;
                Engine.RunDueDestroys();
            }
            finally
            {
                Engine.InFrame = false;
                Engine.InEndOfFrame = false;
            }
            if (Engine.PendingLevel != null)
            {
                var level = Engine.PendingLevel;
                Engine.PendingLevel = null;
                Engine.LoadScene(level);
            }
        }

        // For tests: destroys every scene object at once and forgets scenes, registered assets,
        // coroutines, input and time.
        public static void Reset()
        {
            foreach (var root in Engine.Roots.ToArray())
            {
                Engine.DestroyNow(root);
            }
            Engine.Roots.Clear();
            Engine.Coroutines.Clear();
            Engine.PendingStarts.Clear();
            Engine.PendingDestroys.Clear();
            Engine.PendingLevel = null;
            Application.Scenes.Clear();
            Application.loadedLevelName = string.Empty;
            Application.IsQuitRequested = false;
            Application.systemLanguage = SystemLanguage.English;
            Screen.width = 720;
            Screen.height = 1280;
            Resources.Clear();
            Input.Reset();
            Camera.ResetDefault();
            Time.frameCount = 0;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.time = 0f;
            Time.realtimeSinceStartup = 0f;
            Time.timeScale = 1f;
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Behaviour> PendingStarts = new List<Behaviour>();
        internal static readonly List<KeyValuePair<Object, float>> PendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal static bool InFrame;
        internal static bool InEndOfFrame;
        internal static string PendingLevel;

        // Game objects under root, depth first, root first; inactive ones (and what is under them)
        // only when asked.
        internal static IEnumerable<GameObject> Walk(GameObject root, bool includeInactive)
        {
            var stack = new Stack<GameObject>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                var go = stack.Pop();
                if (!includeInactive && !go._activeSelf)
                {
                    continue;
                }
                yield return go;
                var children = go.transform._children;
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    stack.Push(children[i]._gameObject);
                }
            }
        }

        internal static List<Behaviour> LiveBehaviours()
        {
            var found = new List<Behaviour>();
            foreach (var root in Roots.ToArray())
            {
                foreach (var go in Walk(root, false))
                {
                    foreach (var component in go._components)
                    {
                        if (component is Behaviour behaviour)
                        {
                            found.Add(behaviour);
                        }
                    }
                }
            }
            return found;
        }

        private static bool IsLive(GameObject go)
        {
            if (!go._inScene || go._destroyed)
            {
                return false;
            }
            for (var t = go.transform; t != null; t = t._parent)
            {
                if (!t._gameObject._activeSelf || t._gameObject._destroying)
                {
                    return false;
                }
            }
            return true;
        }

        // Brings the object and everything under it in line with its active state: Awake, OnEnable
        // and OnDisable as they become due; coroutines stop when an object goes inactive.
        internal static void RefreshTree(GameObject go)
        {
            bool live = IsLive(go);
            if (live != go._live)
            {
                go._live = live;
                if (!live)
                {
                    foreach (var component in go._components.ToArray())
                    {
                        if (component is MonoBehaviour behaviour)
                        {
                            StopCoroutines(behaviour);
                        }
                    }
                }
            }
            foreach (var component in go._components.ToArray())
            {
                if (component is Behaviour behaviour)
                {
                    RefreshBehaviour(behaviour);
                }
            }
            foreach (var child in go.transform._children.ToArray())
            {
                RefreshTree(child._gameObject);
            }
        }

        internal static void RefreshBehaviour(Behaviour behaviour)
        {
            if (behaviour._destroyed)
            {
                return;
            }
            var go = behaviour._gameObject;
            if (go._live && !behaviour._awakeCalled)
            {
                behaviour._awakeCalled = true;
                Call(behaviour, "Awake");
            }
            bool enable = go._live && behaviour.enabled && !behaviour._destroying && !behaviour._destroyed;
            if (enable && !behaviour._onEnableCalled)
            {
                behaviour._onEnableCalled = true;
                Call(behaviour, "OnEnable");
                if (!behaviour._startCalled)
                {
                    PendingStarts.Add(behaviour);
                }
            }
            else if (!enable && behaviour._onEnableCalled)
            {
                behaviour._onEnableCalled = false;
                Call(behaviour, "OnDisable");
            }
        }

        internal static void SetInScene(GameObject go, bool inScene)
        {
            foreach (var item in Walk(go, true))
            {
                item._inScene = inScene;
            }
        }

        internal static void EnterScene(GameObject root)
        {
            SetInScene(root, true);
            Roots.Add(root);
            RefreshTree(root);
        }

        internal static void MakeAsset(GameObject go)
        {
            go.transform.Detach();
            SetInScene(go, false);
            RefreshTree(go);
        }

        internal static void Call(Behaviour behaviour, string message)
        {
            var method = FindMessage(behaviour.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                var result = method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                if (result is IEnumerator routine && behaviour is MonoBehaviour mono)
                {
                    mono.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static MethodInfo FindMessage(Type type, string message)
        {
            Dictionary<string, MethodInfo> methods;
            if (!Messages.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                Messages[type] = methods;
            }
            MethodInfo method;
            if (!methods.TryGetValue(message, out method))
            {
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; method == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, flags, null, Type.EmptyTypes, null);
                }
                methods[message] = method;
            }
            return method;
        }

        internal static void RunPendingStarts()
        {
            for (int i = 0; i < PendingStarts.Count; i++)
            {
                var behaviour = PendingStarts[i];
                if (!behaviour._destroyed && !behaviour._startCalled && behaviour._onEnableCalled)
                {
                    behaviour._startCalled = true;
                    Call(behaviour, "Start");
                }
            }
            PendingStarts.Clear();
        }

        internal static void CallStarted(string message)
        {
            foreach (var behaviour in LiveBehaviours())
            {
                if (behaviour._startCalled && behaviour._onEnableCalled && !behaviour._destroyed)
                {
                    Call(behaviour, message);
                }
            }
        }

        internal static void RunCoroutines(bool endOfFrame)
        {
            foreach (var coroutine in Coroutines.ToArray())
            {
                if (coroutine.IsReady(endOfFrame))
                {
                    coroutine.Step();
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var coroutine in Coroutines.ToArray())
            {
                if (ReferenceEquals(coroutine.Owner, owner))
                {
                    coroutine.Stop();
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            PendingDestroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        internal static void RunDueDestroys()
        {
            while (true)
            {
                int index = PendingDestroys.FindIndex(p => p.Value <= Time.time);
                if (index < 0)
                {
                    return;
                }
                var obj = PendingDestroys[index].Key;
                PendingDestroys.RemoveAt(index);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
            }
            else if (obj is Component component)
            {
                DestroyComponent(component);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go._destroying)
            {
                return;
            }
            go._destroying = true;
            RefreshTree(go);
            var all = new List<GameObject>(Walk(go, true));
            foreach (var item in all)
            {
                foreach (var component in item._components.ToArray())
                {
                    if (component is Behaviour behaviour && behaviour._awakeCalled)
                    {
                        Call(behaviour, "OnDestroy");
                    }
                }
            }
            foreach (var item in all)
            {
                foreach (var component in item._components)
                {
                    component._destroyed = true;
                    if (component is MonoBehaviour behaviour)
                    {
                        StopCoroutines(behaviour);
                    }
                }
                item._destroyed = true;
                item._live = false;
            }
            go.transform.Detach();
        }

        private static void DestroyComponent(Component component)
        {
            if (component is Behaviour behaviour)
            {
                if (behaviour._destroying)
                {
                    return;
                }
                behaviour._destroying = true;
                RefreshBehaviour(behaviour);
                if (behaviour is MonoBehaviour mono)
                {
                    StopCoroutines(mono);
                }
                if (behaviour._awakeCalled)
                {
                    Call(behaviour, "OnDestroy");
                }
            }
            component._gameObject._components.Remove(component);
            component._destroyed = true;
        }

        internal static void LoadScene(string name)
        {
            foreach (var root in Roots.ToArray())
            {
                if (!root._dontDestroyOnLoad)
                {
                    DestroyNow(root);
                }
            }
            Application.loadedLevelName = name;
            // A name that was never registered throws KeyNotFoundException here, while Unity logs
            // an error that the scene couldn't be loaded and keeps running.
            Application.Scenes[name]();
        }
    }
}
