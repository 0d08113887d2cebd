// Stand-in for the Unity engine (not Unity's code): the player loop, scenes, Instantiate and Destroy.
// Engine is the host's side: register scene builders, load a scene, run a frame, press a key, keep
// prefabs, quit. The game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<GameObject> built = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building;
        static string pendingScene;

        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action builder)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, builder));
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < scenes.Count ? scenes[index].Key : null;
        }

        internal static void RequestScene(string name)
        {
            if (scenes.Any(s => s.Key == name))
                pendingScene = name;
            else
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        /// <summary>Loads a scene now: every object not kept across loads goes, the builder runs, the scene wakes.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            Action builder = scenes.First(s => s.Key == name).Value;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.persistent)
                    DestroyNow(go);
            }
            Time.timeSinceLevelLoad = 0f;
            Application.loadedLevelName = name;
            building = true;
            built.Clear();
            try
            {
                builder();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in built.ToArray())
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour)
                        Wake(behaviour);
                }
            }
        }

        /// <summary>Makes an object (and its children) an asset: in no frame and no Find, never woken, kept across loads.</summary>
        public static GameObject KeepAsPrefab(GameObject go)
        {
            foreach (Transform part in go.transform.Tree())
            {
                part.gameObject.isAsset = true;
                objects.Remove(part.gameObject);
            }
            return go;
        }

        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        /// <summary>Runs one frame of dt real seconds.</summary>
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            Input.NextFrame();
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.live && !behaviour.started && !behaviour.IsGone)
                {
                    behaviour.started = true;
                    // A Start that returns IEnumerator only has its iterator created and dropped,
                    // so none of its body runs, unlike Unity, which runs such a Start as a
                    // coroutine.
                    Call(behaviour, "Start");
                }
            }
            if (Time.deltaTime > 0f)
            {
                // FixedUpdate and physics run once per frame with the frame's deltaTime, unlike
                // Unity, which runs them zero or more times per frame at a fixed timestep.
                Message("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Message("Update");
            AI.NavMeshAgent.Step(Time.deltaTime);
            Scheduler.Run();
            Message("LateUpdate");
            foreach (KeyValuePair<Object, float> entry in doomed.ToArray())
            {
                if (entry.Value <= Time.time)
                {
                    doomed.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            behaviours.RemoveAll(b => b.IsGone);
            if (pendingScene != null)
                LoadScene(pendingScene);
        }

        static void Message(string name)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.live && behaviour.started && !behaviour.IsGone)
                    Call(behaviour, name);
            }
        }

        /// <summary>Sends OnApplicationPause to every live script, as the player does when the app is paused or resumed.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.live)
                    Call(behaviour, "OnApplicationPause", paused);
            }
        }

        /// <summary>Ends the run: every live script gets OnApplicationQuit.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.live)
                    Call(behaviour, "OnApplicationQuit");
            }
            QuitRequested = true;
        }

        /// <summary>Clears every object, the clock, input, PlayerPrefs and the quit flag; registered scenes stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                DestroyNow(go);
            behaviours.Clear();
            doomed.Clear();
            pendingScene = null;
            Scheduler.Clear();
            Physics.Clear();
            Time.Reset();
            Input.NextFrame();
            Input.NextFrame();
            PlayerPrefs.DeleteAll();
            QuitRequested = false;
        }

        /// <summary>Every PlayerPrefs entry as "key = value", sorted by key.</summary>
        public static IEnumerable<string> Prefs()
        {
            return PlayerPrefs.values.OrderBy(p => p.Key, StringComparer.Ordinal)
                .Select(p => p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (building)
                built.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject go = objects[i];
                if (!go.destroyed && go.activeInHierarchy)
                    yield return go;
            }
        }

        internal static IEnumerable<T> FindAll<T>()
        {
            foreach (GameObject go in LiveObjects())
            {
                foreach (Component component in go.components)
                {
                    if (component is T found && !component.destroyed)
                        yield return found;
                }
            }
        }

        internal static object Call(MonoBehaviour target, string name, params object[] args)
        {
            string key = target.GetType().FullName + "." + name + "/" + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>Awake on first activation, then OnEnable or OnDisable as the script's state asks.</summary>
        internal static void Wake(MonoBehaviour behaviour)
        {
            GameObject go = behaviour.owner;
            if (building || go.isAsset || behaviour.IsGone || !go.activeInHierarchy)
                return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
                if (behaviour.IsGone || !go.activeInHierarchy)
                    return;
            }
            if (behaviour.isEnabled && !behaviour.live)
            {
                behaviour.live = true;
                Call(behaviour, "OnEnable");
            }
            else if (!behaviour.isEnabled && behaviour.live)
            {
                behaviour.live = false;
                Call(behaviour, "OnDisable");
            }
        }

        static void WakeTree(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                    Wake(behaviour);
            }
            foreach (Transform child in go.transform)
                WakeTree(child.gameObject);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (active)
            {
                WakeTree(go);
                return;
            }
            foreach (Transform part in go.transform.Tree())
            {
                foreach (Component component in part.gameObject.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        Scheduler.Stop(behaviour, null);
                        if (behaviour.live)
                        {
                            behaviour.live = false;
                            Call(behaviour, "OnDisable");
                        }
                    }
                }
            }
        }

        internal static void DestroyLater(Object target, float delay)
        {
            if (!ReferenceEquals(target, null))
                doomed.Add(new KeyValuePair<Object, float>(target, Time.time + delay));
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed)
                return;
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.Children())
                    DestroyNow(child.gameObject);
                foreach (Component component in go.components)
                    Retire(component);
                go.destroyed = true;
                objects.Remove(go);
                go.transform.Detach();
            }
            else if (target is Component component)
            {
                Retire(component);
            }
            else
            {
                target.destroyed = true;
            }
        }

        static void Retire(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                if (behaviour.live)
                {
                    behaviour.live = false;
                    Call(behaviour, "OnDisable");
                }
                if (behaviour.awoken)
                    Call(behaviour, "OnDestroy");
                Scheduler.Stop(behaviour, null);
                Scheduler.CancelInvoke(behaviour, null);
            }
            component.destroyed = true;
        }

        /// <summary>Instantiate: copies the object, its children and components, maps references inside the copy, wakes it.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            // Only a GameObject can be cloned, and any other original fails this cast, unlike
            // Unity's Instantiate, which also takes a component, copies its object and returns the
            // copied component.
            GameObject source = (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyTree(source, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs)
                CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            WakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.active = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            pairs.Add(new KeyValuePair<Component, Component>(source.transform, copy.transform));
            foreach (Component component in source.components)
            {
                if (component is Transform || component.destroyed)
                    continue;
                Component made = copy.Attach(component.GetType());
                map[component] = made;
                pairs.Add(new KeyValuePair<Component, Component>(component, made));
            }
            foreach (Transform child in source.transform)
                CopyTree(child.gameObject, map, pairs).transform.Attach(copy.transform);
            return copy;
        }

        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != null && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                bool engine = type.Namespace != null && type.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsNotSerialized || field.IsInitOnly || !(engine || field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        continue;
                    // Every public field is copied whatever its type, so a List or plain class
                    // instance ends up shared by the original and the copy, unlike Unity, which
                    // copies serializable classes and lists by value and leaves unserializable
                    // fields at their initial values.
                    field.SetValue(target, Map(field.GetValue(source), map));
                }
            }
            if (source is Behaviour behaviour)
                ((Behaviour)target).isEnabled = behaviour.isEnabled;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object unityObject)
                return map.TryGetValue(unityObject, out Object copy) ? copy : value;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Map(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>Coroutines and Invokes of every script.</summary>
    static class Scheduler
    {
        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, rate;
        }

        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            coroutine.afterFrame = int.MaxValue;
            coroutine.resumeAt = float.MaxValue;
            coroutine.inner = null;
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                coroutine.done = true;
                return;
            }
            object current = coroutine.routine.Current;
            // Anything yielded other than WaitForSeconds or a Coroutine, such as an IEnumerator,
            // only resumes next frame, unlike Unity, which runs a yielded IEnumerator as a nested
            // coroutine.
            if (current is WaitForSeconds wait)
                coroutine.resumeAt = Time.time + wait.seconds;
            else if (current is Coroutine inner)
                coroutine.inner = inner;
            else
                coroutine.afterFrame = Time.frameCount;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine coroutine in routines)
            {
                if (coroutine.owner == (object)owner && (routine == null || coroutine.routine == routine))
                    coroutine.done = true;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invocations.Add(new Invocation { owner = owner, method = method, at = Time.time + delay, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static void Run()
        {
            foreach (Coroutine coroutine in routines.ToArray())
            {
                if (coroutine.done || coroutine.owner.IsGone)
                {
                    coroutine.done = true;
                    routines.Remove(coroutine);
                }
                else if (coroutine.inner != null ? coroutine.inner.done : Time.frameCount > coroutine.afterFrame || Time.time >= coroutine.resumeAt)
                {
                    Step(coroutine);
                }
            }
            foreach (Invocation invocation in invocations.ToArray())
            {
                if (!invocations.Contains(invocation) || invocation.at > Time.time)
                    continue;
                if (invocation.rate < 0f || invocation.owner.IsGone)
                    invocations.Remove(invocation);
                else
                    invocation.at += invocation.rate;
                if (!invocation.owner.IsGone)
                    Engine.Call(invocation.owner, invocation.method);
            }
        }

        internal static void Clear()
        {
            routines.Clear();
            invocations.Clear();
        }
    }
}
