// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Objects live in FrameRunner's world; a destroyed Object compares equal to null, as in Unity.
// Message methods (Awake, Start, Update, OnDestroy, SendMessage targets...) are found by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static int sNextId = 1;
        private readonly int mInstanceId = sNextId++;
        private string mName = string.Empty;
        internal bool mDestroyed;

        public HideFlags hideFlags;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.mDestroyed; }

        public static implicit operator bool(Object o) { return IsAlive(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = IsAlive(a), bAlive = IsAlive(b);
            if (!aAlive || !bAlive) return aAlive == bAlive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return this == o;
        }

        public override int GetHashCode() { return mInstanceId; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            FrameRunner.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // Here allowDestroyingAssets is ignored, and a Transform is destroyed like any other
            // component. Unity instead refuses to destroy a transform component on its own and
            // logs an error, as Destroy above does.
            if (IsAlive(obj)) obj.DestroyNow();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.mDontDestroyOnLoad = true;
        }

        internal virtual void DestroyNow() { mDestroyed = true; }

        internal Object CloneShallow() { return (Object)MemberwiseClone(); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            T[] result = new T[all.Length];
            Array.Copy(all, result, all.Length);
            return result;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in FrameRunner.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                // Asking for Object or GameObject returns only the active GameObjects in this
                // stub. Unity's FindObjectsOfType(typeof(Object)) also returns the loaded
                // components.
                if (type.IsAssignableFrom(typeof(GameObject)))
                {
                    result.Add(go);
                    continue;
                }
                foreach (Component c in go.mComponents)
                {
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) result.Add(c);
                }
            }
            return result.ToArray();
        }

        // ---- Instantiate: clones a GameObject hierarchy; references inside it point at the clones ----

        public static Object Instantiate(Object original) { return CloneObject(original, null, false, null); }
        public static Object Instantiate(Object original, Transform parent) { return CloneObject(original, parent, false, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return CloneObject(original, parent, instantiateInWorldSpace, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return CloneObject(original, null, false, new KeyValuePair<Vector3, Quaternion>(position, rotation)); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return CloneObject(original, parent, false, new KeyValuePair<Vector3, Quaternion>(position, rotation)); }
        public static T Instantiate<T>(T original) where T : Object { return (T)CloneObject(original, null, false, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)CloneObject(original, parent, false, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)CloneObject(original, parent, worldPositionStays, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)CloneObject(original, null, false, new KeyValuePair<Vector3, Quaternion>(position, rotation)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)CloneObject(original, parent, false, new KeyValuePair<Vector3, Quaternion>(position, rotation)); }

        private static Object CloneObject(Object original, Transform parent, bool worldStays, KeyValuePair<Vector3, Quaternion>? placement)
        {
            if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                // An Object that is neither a GameObject nor a Component gets a memberwise shallow
                // copy here, so its reference fields are shared with the original. Unity copies
                // such an object through its serialized data.
                Object copy = original.CloneShallow();
                copy.mDestroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneHierarchy(sourceGo, null, map);
            clone.name = sourceGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Value is Component && !(pair.Value is Transform)) CopySerializedFields(pair.Key, pair.Value, map);
            }

            Transform t = clone.transform;
            Vector3 worldPos = sourceGo.transform.position;
            Quaternion worldRot = sourceGo.transform.rotation;
            if (parent != null) t.SetParent(parent, false);
            if (placement.HasValue)
            {
                t.position = placement.Value.Key;
                t.rotation = placement.Value.Value;
            }
            else if (worldStays && parent != null)
            {
                t.position = worldPos;
                t.rotation = worldRot;
            }
            clone.WakeHierarchy();

            if (original is GameObject) return clone;
            return map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.mActiveSelf = source.mActiveSelf;
            map[source] = go;
            Transform st = source.transform;
            Transform t = go.transform;
            map[st] = t;
            if (parent != null) t.AttachTo(parent);
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            foreach (Component c in source.mComponents)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.mGameObject = go;
                copy.name = c.name;
                if (c is Behaviour) ((Behaviour)copy).mEnabled = ((Behaviour)c).mEnabled;
                go.mComponents.Add(copy);
                map[c] = copy;
            }
            for (int i = 0; i < st.childCount; i++)
            {
                CloneHierarchy(st.GetChild(i).gameObject, t, map);
            }
            return go;
        }

        // Unity copies what it serializes: public fields and [SerializeField] ones
        private static void CopySerializedFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, CloneValue(f.GetValue(from), map));
                }
            }
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            Object uo = value as Object;
            if (uo != null)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : value;
            }
            // a serializable class of the game's or a library's (not the runtime's) is copied field by field
            Type type = value?.GetType();
            if (type != null && type.IsClass && !type.IsGenericType && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopySerializedFields(value, copy, map);
                return copy;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CloneValue(item, map));
                return copy;
            }
            // Any other reference, such as a Dictionary or HashSet in a public field, is returned
            // as it is, so the clone shares it with the original. Unity does not serialize those
            // types, so the clone's field keeps the value its initializer gave it.
            return value;
        }
    }

    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mDontDestroyOnLoad;
        private readonly Transform mTransform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            FrameRunner.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (mDestroyed) return false;
                for (Transform t = mTransform; t != null; t = t.parent)
                {
                    if (!t.gameObject.mActiveSelf) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            // A destroyed GameObject returns quietly here, unlike Unity, which throws
            // MissingReferenceException when a destroyed object is used.
            if (mActiveSelf == value || mDestroyed) return;
            bool wasActive = activeInHierarchy;
            if (!value && wasActive) SetHierarchyActive(false);
            mActiveSelf = value;
            if (value && activeInHierarchy) WakeHierarchy();
        }

        // Awake, OnEnable (or OnDisable) for every behaviour below that is now active
        internal void WakeHierarchy()
        {
            if (!activeInHierarchy) return;
            SetHierarchyActive(true);
        }

        private void SetHierarchyActive(bool active)
        {
            if (!mActiveSelf) return;
            foreach (Component c in mComponents.ToArray())
            {
                if (c.mDestroyed) continue;
                Behaviour b = c as Behaviour;
                if (active) c.OnActivated();
                else if (b != null) b.OnDeactivated();
            }
            foreach (Transform child in mTransform.Children())
            {
                child.gameObject.SetHierarchyActive(active);
            }
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (mDestroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
                }
            }
            if (type == typeof(Transform))
            {
                return mTransform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.mGameObject = this;
            mComponents.Add(c);
            if (activeInHierarchy) c.OnActivated();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>() { return ToArray<T>(Collect(typeof(T), false, true, false)); }
        public Component[] GetComponents(Type type) { return Collect(type, false, true, false).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<Component> all = Collect(typeof(T), true, includeInactive, false);
            return all.Count > 0 ? (T)(object)all[0] : default(T);
        }

        public Component GetComponentInChildren(Type type)
        {
            List<Component> all = Collect(type, true, false, false);
            return all.Count > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return ToArray<T>(Collect(typeof(T), true, includeInactive, false)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Collect(type, true, includeInactive, false).ToArray(); }

        public T GetComponentInParent<T>()
        {
            List<Component> all = Collect(typeof(T), false, false, true);
            return all.Count > 0 ? (T)(object)all[0] : default(T);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return ToArray<T>(Collect(typeof(T), false, includeInactive, true)); }

        private static T[] ToArray<T>(List<Component> list)
        {
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
            return result;
        }

        private List<Component> Collect(Type type, bool children, bool includeInactive, bool parents)
        {
            List<Component> result = new List<Component>();
            Collect(type, children, includeInactive, parents, result);
            return result;
        }

        // InChildren / InParent look at active objects only, unless includeInactive
        private void Collect(Type type, bool children, bool includeInactive, bool parents, List<Component> result)
        {
            if (!(children || parents) || includeInactive || activeInHierarchy)
            {
                foreach (Component c in mComponents)
                {
                    if (!c.mDestroyed && type.IsInstanceOfType(c)) result.Add(c);
                }
            }
            if (children)
            {
                foreach (Transform child in mTransform.Children())
                {
                    child.gameObject.Collect(type, true, includeInactive, false, result);
                }
            }
            if (parents && mTransform.parent != null)
            {
                mTransform.parent.gameObject.Collect(type, false, includeInactive, true, result);
            }
        }

        // Finds an active GameObject by name, or by path "Root/Child/..." from a root
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string trimmed = name.TrimStart('/');
                int slash = trimmed.IndexOf('/');
                string rootName = slash < 0 ? trimmed : trimmed.Substring(0, slash);
                foreach (GameObject go in FrameRunner.AllGameObjects())
                {
                    if (go.transform.parent != null || go.name != rootName) continue;
                    Transform t = slash < 0 ? go.transform : go.transform.Find(trimmed.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in FrameRunner.AllGameObjects())
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in FrameRunner.AllGameObjects())
            {
                if (go.tag == tag && go.activeInHierarchy) result.Add(go);
            }
            return result.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.mDestroyed) received |= mb.CallMessage(methodName, value, true);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            // The options argument is ignored in this stub, and every level is sent with
            // DontRequireReceiver, so no "has no receiver" error is ever logged. Unity logs one
            // under RequireReceiver when nothing in the hierarchy receives the message.
            SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in mTransform.Children())
            {
                child.gameObject.BroadcastMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal override void DestroyNow()
        {
            if (mDestroyed) return;
            bool active = activeInHierarchy;
            foreach (Transform child in new List<Transform>(mTransform.Children()))
            {
                child.gameObject.DestroyNow();
            }
            foreach (Component c in mComponents.ToArray())
            {
                c.DestroyComponent(active);
            }
            if (mTransform.parent != null) mTransform.Detach();
            base.DestroyNow();
            FrameRunner.Unregister(this);
        }

        internal void RemoveComponent(Component c) { mComponents.Remove(c); }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject?.transform; } }

        public override string name
        {
            get { return mGameObject != null ? mGameObject.name : base.name; }
            set { if (mGameObject != null) mGameObject.name = value; else base.name = value; }
        }

        public string tag
        {
            get { return mGameObject.tag; }
            set { mGameObject.tag = value; }
        }

        public bool CompareTag(string t) { return mGameObject.tag == t; }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
        public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return mGameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return mGameObject.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { mGameObject.BroadcastMessage(methodName, value, options); }

        // the object became active in the hierarchy (or the component was added to an active object)
        internal virtual void OnActivated() { }

        internal virtual void DestroyComponent(bool wasActive)
        {
            mDestroyed = true;
        }

        internal override void DestroyNow()
        {
            if (mDestroyed) return;
            bool active = mGameObject != null && mGameObject.activeInHierarchy;
            DestroyComponent(active);
            mGameObject?.RemoveComponent(this);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool mEnabled = true;
        internal bool mAwoken;
        internal bool mOnEnabledCalled;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (mGameObject == null || !mGameObject.activeInHierarchy || !mAwoken) return;
                if (value) CallEnable();
                else CallDisable();
            }
        }

        public bool isActiveAndEnabled { get { return mEnabled && mGameObject != null && mGameObject.activeInHierarchy; } }

        internal override void OnActivated()
        {
            if (!mAwoken)
            {
                mAwoken = true;
                OnAwake();
            }
            if (mEnabled && !mDestroyed && mGameObject.activeInHierarchy) CallEnable();
        }

        internal void OnDeactivated()
        {
            if (mOnEnabledCalled) CallDisable();
            OnObjectDeactivated();
        }

        internal virtual void OnAwake() { }
        internal virtual void OnObjectDeactivated() { }

        internal void CallEnable()
        {
            if (mOnEnabledCalled) return;
            mOnEnabledCalled = true;
            OnEnableMessage();
        }

        internal void CallDisable()
        {
            if (!mOnEnabledCalled) return;
            mOnEnabledCalled = false;
            OnDisableMessage();
        }

        internal virtual void OnEnableMessage() { }
        internal virtual void OnDisableMessage() { }

        internal override void DestroyComponent(bool wasActive)
        {
            if (mOnEnabledCalled) CallDisable();
            base.DestroyComponent(wasActive);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

        internal bool mStarted;
        internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();
        internal readonly List<InvokeEntry> mInvokes = new List<InvokeEntry>();

        internal class InvokeEntry
        {
            public string method;
            public float time;
            public float repeatRate;
        }

        public MonoBehaviour()
        {
            FrameRunner.Register(this);
        }

        public static void print(object message) { Debug.Log(message); }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + "::" + name + "/" + argCount;
            MethodInfo found;
            lock (sMethods)
            {
                if (sMethods.TryGetValue(key, out found)) return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == argCount || (argCount == 1 && n == 0) || (argCount == 0 && n == 1 && m.GetParameters()[0].IsOptional))
                    {
                        if (found == null || m.GetParameters().Length == argCount) found = m;
                    }
                }
            }
            lock (sMethods)
            {
                sMethods[key] = found;
            }
            return found;
        }

        internal bool HasMessage(string name) { return FindMethod(GetType(), name, 0) != null; }

        // Calls a message method by name; exceptions are logged as Unity does
        internal bool CallMessage(string name, object arg, bool withArg)
        {
            MethodInfo m = FindMethod(GetType(), name, withArg ? 1 : 0);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg ?? Type.Missing };
            if (args != null && args[0] == Type.Missing && m.GetParameters()[0].ParameterType.IsValueType && !m.GetParameters()[0].IsOptional)
            {
                args[0] = Activator.CreateInstance(m.GetParameters()[0].ParameterType);
            }
            try
            {
                object result = m.Invoke(this, args);
                IEnumerator routine = result as IEnumerator;
                if (routine != null && !mDestroyed) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        internal override void OnAwake() { CallMessage("Awake", null, false); }
        internal override void OnEnableMessage() { CallMessage("OnEnable", null, false); }
        internal override void OnDisableMessage() { CallMessage("OnDisable", null, false); }
        internal override void OnObjectDeactivated() { StopAllCoroutines(); }

        internal override void DestroyComponent(bool wasActive)
        {
            base.DestroyComponent(wasActive);
            if (mAwoken) CallMessage("OnDestroy", null, false);
            mCoroutines.Clear();
            mInvokes.Clear();
            FrameRunner.Unregister(this);
        }

        // ---- Invoke ----

        public void Invoke(string methodName, float time)
        {
            mInvokes.Add(new InvokeEntry { method = methodName, time = Time.time + time, repeatRate = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // A repeatRate of zero or less is stored as given, and RunInvokes then treats the
            // entry as a one-time Invoke. Unity rejects such a rate with an error that the repeat
            // rate must be larger than zero.
            mInvokes.Add(new InvokeEntry { method = methodName, time = Time.time + time, repeatRate = repeatRate });
        }

        public void CancelInvoke() { mInvokes.Clear(); }

        public void CancelInvoke(string methodName) { mInvokes.RemoveAll(e => e.method == methodName); }

        public bool IsInvoking() { return mInvokes.Count > 0; }

        public bool IsInvoking(string methodName) { return mInvokes.Exists(e => e.method == methodName); }

        internal void RunInvokes()
        {
            if (mInvokes.Count == 0 || !mGameObject.activeInHierarchy) return;
            foreach (InvokeEntry e in mInvokes.ToArray())
            {
                if (mDestroyed) return;
                if (!mInvokes.Contains(e) || e.time > Time.time) continue;
                if (e.repeatRate > 0f) e.time += e.repeatRate;
                else mInvokes.Remove(e);
                CallMessage(e.method, null, false);
            }
        }

        // ---- Coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mGameObject == null || !mGameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            mCoroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine(routine);
            if (c != null) c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(IEnumerator routine) { mCoroutines.RemoveAll(c => c.Owns(routine) && c.Stop()); }
        public void StopCoroutine(Coroutine routine) { mCoroutines.RemoveAll(c => c == routine && c.Stop()); }
        public void StopCoroutine(string methodName) { mCoroutines.RemoveAll(c => c.methodName == methodName && c.Stop()); }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in mCoroutines) c.Stop();
            mCoroutines.Clear();
        }

        internal void RunCoroutines(bool endOfFrame)
        {
            if (mCoroutines.Count == 0) return;
            foreach (Coroutine c in mCoroutines.ToArray())
            {
                if (mDestroyed || !mGameObject.activeInHierarchy) return;
                if (c.IsReady(endOfFrame)) c.Step();
            }
            mCoroutines.RemoveAll(c => c.done);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public sealed class HideInInspector : Attribute { }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
