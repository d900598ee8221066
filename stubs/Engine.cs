// Stand-in for the Unity engine's player loop. The host (example/ and the tests) builds the scene
// between BeginSceneLoad and EndSceneLoad, then calls RunFrame: simulated time advances by a fixed
// step per frame (no sleeping), Start runs before an object's first Update, Update runs once a
// frame on active objects, coroutines resume after Update, and Destroy takes effect at the end of
// the frame. Exceptions thrown by scripts are logged and the frame goes on, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float deltaTime = 1f / 60f;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static bool quitRequested { get; internal set; }
        /// <summary>Exceptions thrown by scripts; the engine logs them and carries on.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();
        /// <summary>Where Debug.Log and print go; standard output unless the host changes it.</summary>
        public static Action<string> log = Console.WriteLine;

        static bool loading;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Scheduled> scheduled = new List<Scheduled>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        class Scheduled
        {
            public float at;
            public int frame;
            public Object owner;
            public Action action;
        }

        /// <summary>Clears the scene, the resources registry and the services, as a new run would.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            scheduled.Clear();
            destroyQueue.Clear();
            exceptions.Clear();
            Resources.Clear();
            Input.Clear();
            PlayerPrefs.Clear();
            GooglePlayGames.PlayGamesPlatform.ClearForNewRun();
            time = 0;
            frameCount = 0;
            quitRequested = false;
            loading = false;
        }

        /// <summary>Objects and components added until EndSceneLoad are not woken one by one.</summary>
        public static void BeginSceneLoad() { loading = true; }

        /// <summary>Awake (with OnEnable) for every active component of the scene, before any Start.</summary>
        public static void EndSceneLoad()
        {
            loading = false;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy) WakeObject(go);
            }
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed) yield return go;
            }
        }

        /// <summary>No coroutine, delayed callback or destruction is pending.</summary>
        public static bool Settled
        {
            get { return coroutines.Count == 0 && scheduled.Count == 0 && destroyQueue.Count == 0; }
        }

        public static void RunFrame()
        {
            frameCount++;
            time += deltaTime;
            // Start before the first Update, including objects created by another Start.
            bool startedAny = true;
            while (startedAny)
            {
                startedAny = false;
                foreach (MonoBehaviour mb in ActiveBehaviours())
                {
                    if (mb.awoken && !mb.started)
                    {
                        mb.started = true;
                        startedAny = true;
                        object result = Send(mb, "Start");
                        if (result is IEnumerator routine) StartCoroutine(mb, routine);
                    }
                }
            }
            // Only Start and Update are sent in a frame here. LateUpdate and FixedUpdate, which
            // Unity also calls on enabled scripts, are never sent by this loop.
            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                if (mb.started && mb.enabled && !mb.destroyed) Send(mb, "Update");
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.finished || !Alive(c.owner)) { c.finished = true; coroutines.Remove(c); continue; }
                if (frameCount < c.resumeFrame || time + 0.0001f < c.resumeAt) continue;
                if (c.waitingFor != null && !c.waitingFor.finished) continue;
                Step(c);
                if (c.finished) coroutines.Remove(c);
            }
            foreach (Scheduled s in scheduled.ToArray())
            {
                if (frameCount < s.frame || time + 0.0001f < s.at) continue;
                scheduled.Remove(s);
                if (ReferenceEquals(s.owner, null) || s.owner != null) Guard(s.action);
            }
            foreach (Object obj in destroyQueue.ToArray()) DestroyNow(obj);
            destroyQueue.Clear();
            Input.Clear();
        }

        /// <summary>Runs frames until the given simulated seconds have passed.</summary>
        public static void Advance(float seconds)
        {
            float end = time + seconds;
            while (time + 0.0001f < end && !quitRequested) RunFrame();
        }

        /// <summary>Runs the action after the delay, on a later frame, unless the owner is destroyed by then.</summary>
        public static void Schedule(float delay, Object owner, Action action)
        {
            scheduled.Add(new Scheduled { at = time + delay, frame = frameCount + 1, owner = owner, action = action });
        }

        internal static void Log(string message) { log?.Invoke(message); }

        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>A prefab or a loaded placeholder: kept out of the scene, never updated.</summary>
        internal static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
        }

        internal static void ComponentAdded(Component component)
        {
            GameObject go = component.gameObject;
            if (!loading && !go.isAsset && go.activeInHierarchy && component is MonoBehaviour mb) Wake(mb);
        }

        internal static void WakeHierarchy(GameObject go)
        {
            if (loading || go.isAsset) return;
            WakeObject(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) WakeHierarchy(child.gameObject);
            }
        }

        static void WakeObject(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) Wake(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        /// <summary>Deactivating an object stops the coroutines of its scripts, as in the engine.</summary>
        internal static void SleepHierarchy(GameObject go)
        {
            foreach (Coroutine c in coroutines)
            {
                if (IsInside(c.owner.gameObject, go)) c.finished = true;
            }
        }

        static bool IsInside(GameObject candidate, GameObject root)
        {
            for (Transform t = candidate.transform; t != null; t = t.parent)
            {
                if (t.gameObject == root) return true;
            }
            return false;
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) list.Add(mb);
                }
            }
            return list;
        }

        static bool Alive(MonoBehaviour mb)
        {
            return !mb.destroyed && !mb.gameObject.destroyed;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Log("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            Step(c);
            if (!c.finished) coroutines.Add(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == owner) c.finished = true;
            }
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.finished = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Report(e);
                c.finished = true;
                return;
            }
            object yielded = c.routine.Current;
            c.resumeFrame = frameCount + 1;
            c.resumeAt = 0;
            c.waitingFor = null;
            // Only WaitForSeconds, a Coroutine or a nested IEnumerator make the routine wait here.
            // Anything else, such as a CustomYieldInstruction or an AsyncOperation, resumes on the
            // next frame, while Unity waits until it is done. WaitForEndOfFrame also resumes a
            // frame later here, not at the end of the current frame as in Unity.
            if (yielded is WaitForSeconds wait) c.resumeAt = time + wait.seconds;
            else if (yielded is Coroutine other) c.waitingFor = other;
            else if (yielded is IEnumerator nested) c.waitingFor = StartCoroutine(c.owner, nested);
        }

        static object Send(MonoBehaviour mb, string message)
        {
            MethodInfo method = FindMessage(mb.GetType(), message);
            if (method == null) return null;
            try
            {
                return method.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
                return null;
            }
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            exceptions.Add(e);
            Log("Exception: " + e);
        }

        static MethodInfo FindMessage(Type type, string message)
        {
            if (!messageCache.TryGetValue(type, out Dictionary<string, MethodInfo> methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                messageCache[type] = methods;
            }
            if (!methods.TryGetValue(message, out MethodInfo found))
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (found != null) break;
                }
                methods[message] = found;
            }
            return found;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                DestroyHierarchy(go);
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyHierarchy(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyHierarchy(child.gameObject);
            // A destroyed script gets no OnDestroy or OnDisable in this stub, unlike Unity, which
            // sends both before the object goes.
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        // ---------------------------------------------------------------- Instantiate

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (original is Component component)
            {
                GameObject copyOfHolder = (GameObject)Clone(component.gameObject, position, rotation, parent);
                int index = component.gameObject.components.IndexOf(component);
                return copyOfHolder.components[index];
            }
            if (!(original is GameObject source))
            {
                // Copying any object other than a GameObject or a component, such as a
                // ScriptableObject or a Material, gives a fresh instance that keeps only the name
                // here. Unity's Instantiate also copies its serialized data.
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                copy.name = original.name;
                return copy;
            }
            bool wasLoading = loading;
            loading = true;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneHierarchy(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            clone.name = source.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, false);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            loading = wasLoading;
            if (!loading && clone.activeInHierarchy) WakeHierarchy(clone);
            return clone;
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.activeSelfValue = source.activeSelfValue;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.localEulerAngles = source.transform.localEulerAngles;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = clone;
                copy.name = c.name;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneHierarchy(child.gameObject, map);
                childClone.transform.parentTransform = clone.transform;
                clone.transform.children.Add(childClone.transform);
            }
            return clone;
        }

        /// <summary>
        /// Engine components keep all their state; a script keeps its serialized fields (public or
        /// [SerializeField]). References into the copied hierarchy point at the copies.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            Assembly engineAssembly = typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engineType = t.Assembly == engineAssembly;
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // An engine component's read-only collections hold what happened to that
                    // object (an Animator's triggers), so a copy starts its own.
                    bool serialized = engineType ? !field.IsInitOnly : (field.IsPublic && !field.IsNotSerialized) || field.IsDefined(typeof(SerializeField), false);
                    // A public readonly script field passes this test and is copied here, though
                    // Unity does not serialize readonly fields. A public field of a type Unity
                    // cannot serialize, such as a Dictionary, is copied too.
                    if (serialized) field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference value, such as a list or array of plain values or an instance of
            // a [Serializable] class, is returned as it is. The original and the copy then share
            // one object, while Unity gives the copy its own.
            return value;
        }
    }
}
