// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): only what the game's scripts and the example use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>A destroyed object, or one of an unloaded scene, is no longer alive.</summary>
        internal virtual bool alive { get { return !destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.alive, bNull = b is null || !b.alive;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && o.alive; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !alive; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>An active copy in the current scene: components with their fields, and children.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            var copies = new List<GameObject>();
            GameObject copy = CloneTree(source, map, copies);
            foreach (Object o in map.Values) Remap(o, map);
            copy.transform.parent = null;
            copy.isPrefab = false;
            copy.name = source.name + "(Clone)";
            foreach (GameObject go in copies) Engine.objects.Add(go);
            Engine.Activate(copies);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject go, Dictionary<Object, Object> map, List<GameObject> copies)
        {
            var copy = (GameObject)go.MemberwiseClone();
            map[go] = copy;
            copies.Add(copy);
            foreach (Component c in go.components)
            {
                var cc = (Component)c.MemberwiseClone();
                if (cc is MonoBehaviour mb) mb.awoken = mb.started = mb.enableCalled = false;
                map[c] = cc;
            }
            foreach (Transform child in go.transform.children) CloneTree(child.gameObject, map, copies);
            return copy;
        }

        /// <summary>Points a copy's references at the copies, and gives it its own arrays and lists.</summary>
        static void Remap(Object o, Dictionary<Object, Object> map)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(o);
                    if (v is Object r && map.TryGetValue(r, out Object m)) f.SetValue(o, m);
                    else if (v is Array a)
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) na.SetValue(me, i);
                        f.SetValue(o, na);
                    }
                    else if (v is IList l && v.GetType().IsGenericType)
                    {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in l) nl.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
                        f.SetValue(o, nl);
                    }
                }
        }

        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                Engine.Deactivate(go);
                go.transform.parent = null;
                foreach (GameObject g in go.Tree()) g.destroyed = true;
            }
            else
            {
                var c = (Component)obj;
                if (c is MonoBehaviour mb && mb.enableCalled) Engine.Call(mb, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>An active, enabled one in the current scene, or null.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Live())
                foreach (Component c in go.components)
                    if (c is T t && (!(c is Behaviour b) || b.enabled)) return t;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        internal override bool alive { get { return !destroyed; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool inScene { get { return !destroyed && !Root().isPrefab; } }
        GameObject Root() { return transform.parent == null ? this : transform.parent.gameObject.Root(); }

        /// <summary>This object and all below it, parents first.</summary>
        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.Tree()) yield return g;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            c.name = name;
            if (c is Transform t)
            {
                // A RectTransform given to the object becomes its transform.
                t.parent = transform.parent;
                transform.parent = null;
                foreach (Transform child in transform.children.ToArray()) child.parent = t;
                components.Remove(transform);
                components.Insert(0, t);
                transform = t;
                return c;
            }
            components.Add(c);
            Engine.Activate(new List<GameObject> { this });
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            if (value == active) return;
            if (value)
            {
                active = true;
                Engine.Activate(new List<GameObject>(Tree()));
            }
            else
            {
                Engine.Deactivate(this);
                active = false;
            }
        }

        public bool CompareTag(string t) { return tag == t; }

        public static GameObject[] FindGameObjectsWithTag(string t)
        {
            var found = new List<GameObject>();
            foreach (GameObject go in Engine.Live())
                if (go.tag == t) found.Add(go);
            return found.ToArray();
        }

        /// <summary>Runs the method on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) Engine.Call(mb, methodName, value == null ? new object[0] : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool alive { get { return !destroyed && gameObject != null && gameObject.alive; } }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (!(this is MonoBehaviour mb)) return;
                if (value) Engine.Activate(new List<GameObject> { gameObject });
                else if (mb.enableCalled) { mb.enableCalled = false; Engine.Call(mb, "OnDisable"); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableCalled;
    }

    /// <summary>Positions and rotations are world ones; children keep theirs relative to the parent.</summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTr;
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;

        public Transform parent
        {
            get { return parentTr; }
            set { SetParent(value); }
        }

        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentTr != null) parentTr.children.Remove(this);
            parentTr = p;
            if (p != null) p.children.Add(this);
            position = pos;
            rotation = rot;
        }

        public Vector3 position
        {
            get { return parentTr == null ? localPos : parentTr.position + parentTr.rotation * localPos; }
            set { localPos = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * (value - parentTr.position); }
        }

        public Quaternion rotation
        {
            get { return parentTr == null ? localRot : parentTr.rotation * localRot; }
            set { localRot = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        /// <summary>Turns the forward axis (+z) toward the target.</summary>
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d.sqrMagnitude == 0) return;
            d = d.normalized;
            float yaw = (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            float pitch = -(float)Math.Asin(Mathf.Clamp(d.y, -1, 1)) * Mathf.Rad2Deg;
            rotation = Quaternion.Euler(pitch, yaw, 0);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
