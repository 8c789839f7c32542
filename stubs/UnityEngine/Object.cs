// Stand-in for Unity's object model (Object, Component, Behaviour, MonoBehaviour, GameObject, Transform): hierarchy, lifecycle messages, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal object MemberwiseCloneInternal() { return MemberwiseClone(); }

        internal virtual void OnDestroyNow() { destroyed = true; }

        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.QueueDestroy(obj);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject go = original as GameObject;
            // This stub returns anything that is not a GameObject as the same instance, whereas
            // Unity's Instantiate copies a component together with its GameObject and also copies
            // other objects.
            if (go == null) return original;
            return GameObject.CloneHierarchy(go) as T;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return (T[])FindObjectsOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are searched, so asking for GameObject gives an empty array in this
            // stub, while Unity's FindObjectsOfType returns the active GameObjects.
            var found = Engine.AllObjects()
                .Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components)
                .Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object exists) { return exists != null; }

        public override string ToString() { return string.Format("{0} ({1})", name, GetType().FullName); }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }

        internal virtual void ResetForClone() { }

        internal override void OnDestroyNow()
        {
            base.OnDestroyNow();
            if (owner != null) owner.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && owner.activeInHierarchy && !destroyed)
                    mb.Message(value ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// This is internal in this stub, while Unity exposes isActiveAndEnabled publicly.
        /// </summary>
        internal bool isActiveAndEnabled { get { return isEnabled && owner != null && owner.activeInHierarchy && !destroyed; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = found;
            return found;
        }

        // Calls a message by name; a message declared with one parameter gets value, one with none gets nothing.
        internal bool Message(string name, object value = null)
        {
            MethodInfo m = FindMethod(GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (value != null && !pt.IsInstanceOfType(value) && value is IConvertible)
                    value = Convert.ChangeType(value, pt, System.Globalization.CultureInfo.InvariantCulture);
                args = new object[] { value };
            }
            object result;
            try { result = m.Invoke(this, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            IEnumerator routine = result as IEnumerator;
            if (routine != null) StartCoroutine(routine);
            return true;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            // This stub returns nothing, while Unity's StartCoroutine returns a Coroutine handle.
            Engine.StartRoutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopRoutines(this, routine);
        }

        internal override void ResetForClone()
        {
            awoken = started = false;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isAsset;
        bool active = true;
        Transform ownTransform;
        string ownTag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return ownTransform; } }
        /// <summary>
        /// This stub accepts any string as a tag, while Unity throws when the tag being set is not
        /// defined in the project.
        /// </summary>
        public string tag { get { return ownTag; } set { ownTag = value; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed || isAsset) return false;
                Transform p = ownTransform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActivationChanged(this, now);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.owner = this;
            // As Unity's serializer does, public lists and arrays start empty rather than null.
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            components.Add(c);
            if (activeInHierarchy && !Engine.Building) Engine.Wake(c as MonoBehaviour);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T && !c.destroyed) return (T)(object)c;
            return default(T);
        }

        // Searches this object and its active descendants.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy && !isAsset) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in ownTransform)
            {
                if (!child.gameObject.activeSelf) continue;
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        // Calls the named method on every behaviour of this object, as the engine does for messages.
        public void SendMessage(string methodName, object value = null)
        {
            bool any = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) any |= mb.Message(methodName, value);
            // This stub only logs a missing receiver with Debug.Log, whereas Unity's SendMessage
            // logs an error by default.
            if (!any) Debug.Log(string.Format("SendMessage {0} has no receiver on {1}", methodName, name));
        }

        public static GameObject Find(string name)
        {
            // Slashes are trimmed from both ends, so in this stub a leading slash also matches
            // objects that are not at the root, while Unity limits such a path to root objects.
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                int i = parts.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == parts[i]; i--) t = t.parent;
                if (i < 0) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // This stub gives an empty array for an undefined tag, while Unity throws for a tag
            // that is not defined in the project.
            return Engine.AllObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        internal static GameObject CloneHierarchy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            bool building = Engine.Building;
            Engine.Building = true;
            GameObject copy = CloneObject(original, null, map);
            foreach (Component c in map.Values.OfType<Component>())
                foreach (FieldInfo f in AllFields(c.GetType()))
                    f.SetValue(c, Remap(f.GetValue(c), map));
            Engine.Building = building;
            if (!building && copy.activeInHierarchy) Engine.ActivationChanged(copy, true);
            return copy;
        }

        static GameObject CloneObject(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copy.tag = original.tag;
            copy.active = original.active;
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.CopyLocal(original.transform);
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private ones included, and Remap then points
                // them at the copies; Unity's Instantiate copies serialized fields, so in Unity's
                // clone private non-serialized fields do not keep the original's values.
                Component cc = (Component)c.MemberwiseCloneInternal();
                cc.owner = copy;
                cc.ResetForClone();
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform) CloneObject(child.gameObject, copy.transform, map);
            return copy;
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) yield return f;
        }

        // References into the copied hierarchy point at the copies; lists and arrays are copied.
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out Object to) ? to : value;
            if (value is Array array && !array.GetType().GetElementType().IsValueType)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal void CopyLocal(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                if (parentTransform != null) parentTransform.children.Remove(this);
                bool was = gameObject.activeInHierarchy;
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(worldScale.x / ps.x, worldScale.y / ps.y, worldScale.z / ps.z);
                bool now = gameObject.activeInHierarchy;
                if (was != now) Engine.ActivationChanged(gameObject, now);
            }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public int childCount { get { return children.Count; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.magnitude > 1e-5f) rotation = Quaternion.LookRotation(d);
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
