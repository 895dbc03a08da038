// Plain stand-in for the Unity 4 engine (UnityEngine), which no registry serves: objects,
// components and the messages the engine sends them. No rendering, no physics, no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity's RequireComponent also has constructors taking two and three types; this stub takes
    /// only one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class Object
    {
        internal bool destroyed;
        internal float destroyAt = -1;
        string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>A destroyed object is null to the game, as in Unity.</summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object ? this == (Object)other : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>Destroys the object at the end of the frame, or t seconds later.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            float at = Time.time + t;
            if (obj.destroyAt < 0 || at < obj.destroyAt) obj.destroyAt = at;
            Scene.pendingDestroys.Add(obj);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>Clones a GameObject (with its children and their components' field values) or a
        /// component's GameObject into the scene, then sends Awake.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject clone = Scene.Clone(source, null, position, rotation);
            return original is Component ? (Object)clone.GetComponent(original.GetType()) : clone;
        }

        /// <summary>
        /// Only components on active GameObjects in Scene.objects are searched, so asking for
        /// typeof(GameObject) gives null here, whereas Unity's FindObjectOfType can return a
        /// GameObject.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Scene.objects)
                if (go.activeInHierarchy)
                {
                    Component c = go.GetComponent(type);
                    if (c != null) return c;
                }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        internal bool isAsset;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Scene.makingAsset;
            components.Add(new Transform { gameObjectRef = this });
            if (!isAsset) Scene.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return activeSelfFlag && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfFlag) return;
            List<Behaviour> before = Scene.Behaviours(this, true);
            activeSelfFlag = value;
            if (value)
                foreach (Behaviour b in Scene.Behaviours(this, true)) Scene.Activate(b);
            else
                foreach (Behaviour b in before) Scene.Deactivate(b, true);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(((RequireComponent)a).type) == null) AddComponent(((RequireComponent)a).type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = this;
            if (c is MonoBehaviour) SerializedDefaults(c);
            components.Add(c);
            if (c is Behaviour) Scene.Added((Behaviour)c);
            return c;
        }

        /// <summary>As Unity's serializer leaves a script: its serialized strings, arrays and
        /// serializable classes are never null.</summary>
        static void SerializedDefaults(Component script)
        {
            for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(script) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(script, "");
                    else if (ft.IsArray) f.SetValue(script, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(script, Activator.CreateInstance(ft));
                }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Calls the named method on every script of this object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Scene.Call((MonoBehaviour)c, methodName, value, true);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// The name is compared whole, so a path such as a/b finds nothing here, while Unity's
        /// GameObject.Find walks the hierarchy when the name contains a slash.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Scene.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws; here any
        /// string counts as a tag. FindGameObjectsWithTag below behaves the same way.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Scene.objects)
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Scene.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;

        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef.transform; } }
        public Renderer renderer { get { return gameObjectRef.renderer; } }
        public Collider collider { get { return gameObjectRef.collider; } }
        public Rigidbody rigidbody { get { return gameObjectRef.rigidbody; } }
        public Animation animation { get { return gameObjectRef.animation; } }
        public AudioSource audio { get { return gameObjectRef.audio; } }
        public Camera camera { get { return gameObjectRef.camera; } }

        public string tag
        {
            get { return gameObjectRef.tag; }
            set { gameObjectRef.tag = value; }
        }

        public override string name
        {
            get { return gameObjectRef.name; }
            set { gameObjectRef.name = value; }
        }

        public Component GetComponent(Type type)
        {
            return gameObjectRef.GetComponent(type);
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObjectRef.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value)
        {
            gameObjectRef.SendMessage(methodName, value);
        }

        /// <summary>Instantiate's copy: a script's serialized fields (public, not NonSerialized, of a
        /// type Unity serializes), with references into the cloned hierarchy pointed at the clones.</summary>
        internal virtual void CopyFrom(Component source, Func<object, object> remap)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && Serialized(f.FieldType))
                        f.SetValue(this, remap(f.GetValue(source)));
        }

        internal static bool Serialized(Type type)
        {
            if (type.IsArray) return Serialized(type.GetElementType());
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.IsDefined(typeof(SerializableAttribute), false);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool awoken;
        internal bool started;

        /// <summary>What a built-in component does when its object wakes.</summary>
        internal virtual void OnActivate()
        {
        }

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (value == enabledFlag) return;
                enabledFlag = value;
                if (!gameObjectRef.activeInHierarchy || destroyed || !awoken) return;
                Scene.Call(this as MonoBehaviour, value ? "OnEnable" : "OnDisable", null, false);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        internal int resumeFrame;
        internal float resumeTime;
        internal Coroutine waitingFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        internal bool Ready
        {
            get { return waitingFor != null ? waitingFor.done : Scene.frame >= resumeFrame && Time.time >= resumeTime - 1e-4f; }
        }

        /// <summary>Runs the routine to its next yield; an exception is logged and ends it.</summary>
        internal void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                return;
            }
            object yielded = routine.Current;
            waitingFor = yielded as Coroutine;
            resumeFrame = Scene.frame + 1;
            resumeTime = 0;
            if (yielded is WaitForSeconds) resumeTime = Time.time + ((WaitForSeconds)yielded).seconds;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Invocation> invocations = new List<Invocation>();

        internal class Invocation
        {
            public string methodName;
            public float at;
            public float repeatRate;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Scene.FindMethod(GetType(), methodName);
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : new object[0];
            return Begin((IEnumerator)m.Invoke(this, args), methodName);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine(this, routine, methodName);
            // On an inactive or destroyed object this stub silently hands back an already finished
            // Coroutine, whereas Unity logs an error that the coroutine couldn't be started.
            if (!gameObjectRef.activeInHierarchy || destroyed)
            {
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            c.Step();
            return c;
        }

        /// <summary>Stops the coroutines that were started by this method name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines)
                if (c.methodName == methodName) c.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            invocations.Add(new Invocation { methodName = methodName, at = Time.time + time, repeatRate = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invocations.Add(new Invocation { methodName = methodName, at = Time.time + time, repeatRate = repeatRate });
        }

    }

    public class Transform : Component
    {
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; }
        }

        /// <summary>
        /// Private here; Unity exposes lossyScale as a public read-only property.
        /// </summary>
        Vector3 lossyScale
        {
            get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
            set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        /// <summary>
        /// Read only here; Unity's Transform.eulerAngles can also be set.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get { return parentValue; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Vector3 s = lossyScale;
                if (parentValue != null) parentValue.children.Remove(this);
                parentValue = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScaleValue = new Vector3(Divide(s.x, ps.x), Divide(s.y, ps.y), Divide(s.z, ps.z));
            }
        }

        static float Divide(float a, float b)
        {
            return b == 0 ? a : a / b;
        }

        public Transform root
        {
            get { return parentValue == null ? this : parentValue.root; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 s = lossyScale;
            return new Vector3(Divide(local.x, s.x), Divide(local.y, s.y), Divide(local.z, s.z));
        }

        /// <summary>Moves in the object's own axes, as Unity's Translate does by default.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

    }
}
