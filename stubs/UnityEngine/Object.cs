// Stand-in for the Unity engine (not rebuilt here): objects, components and the scene they live in,
// with only the members that the game's scripts call. Engine runs the frames as the Unity player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;
        internal bool keep;

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>
        /// Destroy acts at once in this stub: the object leaves the scene lookups and its
        /// components are removed, with OnDestroy sent, before the call returns. Unity instead
        /// defers destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object o, float t = 0)
        {
            if (o == null) return;
            if (t > 0) { Engine.Later(t, false, () => Destroy(o)); return; }
            if (o is Component c && !(o is Transform)) { c.Remove(); return; }
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            if (go.destroyed) return;
            go.destroyed = true;
            foreach (GameObject child in go.transform.children.Select(x => x.gameObject).ToList()) Destroy(child);
            foreach (Component c2 in go.components.ToList()) c2.Remove();
            Engine.objects.Remove(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        public static Object Instantiate(Object original)
        {
            GameObject prefab = original as GameObject;
            // Only builder-made prefabs can be instantiated here, and each call builds a new
            // object by running the builder rather than copying. Unity clones any object,
            // including scene objects and components.
            if (prefab == null || prefab.builder == null) throw new NotSupportedException("only prefabs can be instantiated");
            return Engine.Build(prefab.builder);
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .OfType<T>().Where(c => !(c is Behaviour b) || b.enabled).ToArray();
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.keep = true;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Func<GameObject> builder;
        bool active = true;
        public Transform transform;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = (Transform)Activator.CreateInstance(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        internal GameObject(Func<GameObject> builder) { this.builder = builder; name = "Prefab"; }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // Setting this to false only clears the flag here, so no OnDisable is sent. Unity
            // calls OnDisable on the object's enabled behaviours when it is deactivated.
            active = value;
            if (value) Engine.AwakeAll();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Engine.AwakeAll();
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Send(method, value) && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + method + " has no receiver!");
        }

        public void SendMessageUpwards(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            for (Transform t = transform; t != null; t = t.parent) found |= t.gameObject.Send(method, value);
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + method + " has no receiver!");
        }

        bool Send(string method, object value)
        {
            if (!activeInHierarchy) return false;
            bool found = false;
            foreach (Component c in components.ToList())
            {
                MethodInfo m = Engine.Method(c.GetType(), method);
                if (m == null) continue;
                found = true;
                Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            return found;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awakeDone, startDone;
        public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(method, value, options);
        }

        internal void Remove()
        {
            if (destroyed) return;
            gameObject.components.Remove(this);
            if (awakeDone) Engine.Message(this, "OnDestroy");
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string method, float time)
        {
            Engine.Later(time, false, () => Engine.Message(this, method), this);
        }

        public void InvokeRepeating(string method, float time, float repeatRate)
        {
            Engine.Later(time, false, () => { Engine.Message(this, method); InvokeRepeating(method, repeatRate, repeatRate); }, this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.Step(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform _parent;
        /// <summary>
        /// Here position and rotation are plain fields that ignore the parent. In Unity they are
        /// world values derived through the parent chain.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
                if (gameObject.activeInHierarchy) Engine.AwakeAll();
            }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

        public new T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) return default(T);
            T own = gameObject.components.OfType<T>().FirstOrDefault();
            return own != null ? own : children.Select(c => c.GetComponentInChildren<T>(includeInactive)).FirstOrDefault(c => c != null);
        }

        public void GetComponentsInChildren<T>(List<T> result)
        {
            result.AddRange(gameObject.components.OfType<T>());
            foreach (Transform c in children) c.GetComponentsInChildren(result);
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
