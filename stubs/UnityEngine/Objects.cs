// Stand-in for Unity (the host engine): objects, components, the transform hierarchy and
// Instantiate / Destroy, written from the game's calls. Host.cs runs their life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    /// <summary>
    /// Engine object model for the game: objects that read as null once destroyed, game objects
    /// holding components, behaviours with enable state, coroutine records and a parent-child
    /// transform tree. Creation, activation, destruction and coroutine running are handed to Host,
    /// which keeps the shared lists of objects, colliders and coroutines. Instantiate copies a
    /// whole object tree and then repoints references inside it to the copies.
    /// </summary>
    public class Object {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // a destroyed object equals null, as in Unity
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object {
            return Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            return Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            return Clone(original, null, true, position, rotation);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
            return Clone(original, parent, true, position, rotation);
        }

        public static void Destroy(Object obj) {
            if (!(obj is null)) Host.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
            // The root of the object's tree is marked, at whatever depth the object sits; Unity
            // acts only on root objects and just warns for others.
            go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            List<T> found = new List<T>();
            foreach (GameObject go in Host.objects) {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (go is T) found.Add(go as T);
                foreach (Component c in go.components) if (c is T) found.Add(c as T);
            }
            return found.ToArray();
        }

        // clones the original's whole tree, then points references inside the tree at the clone's own objects
        static T Clone<T>(T original, Transform parent, bool worldPlaced, Vector3 position, Quaternion rotation) where T : Object {
            GameObject source = original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> made = new List<GameObject>();
            GameObject copy = CloneTree(source, map, made);
            foreach (GameObject go in made)
                foreach (Component c in go.components) Remap(c, map);
            copy.name = source.name + "(Clone)";
            Transform t = copy.transform;
            if (parent != null) t.SetParent(parent, false);
            if (worldPlaced) { t.position = position; t.rotation = rotation; }
            Host.Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<GameObject> made) {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            made.Add(copy);
            foreach (Component c in source.components) {
                Component cc = c is Transform ? copy.transform : c.CloneComponent(copy);
                if (c is Transform) {
                    copy.transform.localPosition = source.transform.localPosition;
                    copy.transform.localRotation = source.transform.localRotation;
                    copy.transform.localScale = source.transform.localScale;
                }
                else copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children) {
                GameObject cc = CloneTree(child.gameObject, map, made);
                cc.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map) {
            if (c is Transform) return;
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    // Only fields typed as an Object or an array of them are repointed; a List of
                    // objects still points at the original's members, where Unity's copy repoints
                    // serialized lists too.
                    if (typeof(Object).IsAssignableFrom(f.FieldType)) {
                        Object v = (Object)f.GetValue(c);
                        if (!(v is null) && map.ContainsKey(v)) f.SetValue(c, map[v]);
                    }
                    else if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType())) {
                        Array a = (Array)f.GetValue(c);
                        if (a == null) continue;
                        Array na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++) {
                            Object v = (Object)na.GetValue(i);
                            if (!(v is null) && map.ContainsKey(v)) na.SetValue(map[v], i);
                        }
                        f.SetValue(c, na);
                    }
                }
            }
        }
    }

    public class ScriptableObject : Object { }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        internal bool activeSelfValue = true;
        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a plain Transform to
            // objects made this way.
            transform = new RectTransform();
            Attach(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf { get { return activeSelfValue; } internal set { activeSelfValue = value; } }

        public bool activeInHierarchy {
            get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            if (value == activeSelfValue) return;
            if (value) {
                activeSelfValue = true;
                Host.Activate(this);
            }
            else {
                bool wasActive = activeInHierarchy;
                if (wasActive) Host.Deactivate(this);
                activeSelfValue = false;
            }
        }

        internal void Attach(Component c) {
            c.go = this;
            components.Add(c);
            if (c is Collider || c is Collider2D) Host.colliders.Add(c);
        }

        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (activeInHierarchy) Host.Wake(c);
            return c;
        }

        public T GetComponent<T>() {
            foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c;
            return default(T);
        }

        public T GetComponentInChildren<T>() {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive) {
            if (go.destroyed || !includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (c is T && !c.destroyed) found.Add((T)(object)c);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, found, includeInactive);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag) {
            // Tags are not checked against a defined list: an unknown tag just finds nothing and
            // gives null, unlike Unity, which throws.
            foreach (GameObject go in Host.objects) if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject Find(string name) {
            // The whole name is compared, so a path with '/' separators finds nothing; Unity's
            // Find walks such a path through the hierarchy.
            foreach (GameObject go in Host.objects) if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

        internal virtual Component CloneComponent(GameObject owner) {
            // MemberwiseClone copies every field, private and non-serialized ones included, and
            // the copy shares any list or other reference object with the original; Unity's copy
            // carries only serialized fields and gives them their own lists.
            Component c = (Component)MemberwiseClone();
            c.go = owner;
            return c;
        }
    }

    public class Behaviour : Component {
        bool enabledValue = true;
        internal bool awoken, onEnableCalled, started;

        public bool enabled {
            get { return enabledValue; }
            set {
                if (value == enabledValue) return;
                enabledValue = value;
                if (go == null || !go.activeInHierarchy || !awoken) return;
                if (value) Host.Enable(this); else Host.Disable(this);
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && go != null && go.activeInHierarchy; } }

        internal override Component CloneComponent(GameObject owner) {
            Behaviour b = (Behaviour)base.CloneComponent(owner);
            b.awoken = b.onEnableCalled = b.started = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName, object value) {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return Host.StartCoroutine(this, (IEnumerator)m.Invoke(this, new object[] { value }), methodName);
        }

        public void StopCoroutine(string methodName) {
            foreach (Coroutine c in Host.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
    }

    public sealed class Coroutine {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForSecondsRealtime { internal float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame { }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentValue; } set { SetParent(value, true); } }
        public Transform root { get { return parentValue == null ? this : parentValue.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays) {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (wasActive != gameObject.activeInHierarchy) {
                if (wasActive) Host.Deactivate(gameObject); else Host.Activate(gameObject);
            }
        }

        public Vector3 lossyScale { get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); } }

        public Vector3 position {
            get { return parentValue == null ? localPosition : parentValue.position + parentValue.rotation * Vector3.Scale(parentValue.lossyScale, localPosition); }
            set {
                if (parentValue == null) { localPosition = value; return; }
                Vector3 s = parentValue.lossyScale;
                Vector3 p = Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position);
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }

        public Quaternion rotation {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo) {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo) {
            if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }
    }

    public class RectTransform : Transform { }
}
