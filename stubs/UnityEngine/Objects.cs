// Stand-in for Unity (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        private string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // The object goes at the end of the frame.
        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.go;
            if (go == null) return;
            Transform root = go.transform;
            while (root.parentT != null) root = root.parentT;
            // The whole hierarchy is moved from its root, even for a child object, whereas Unity
            // applies DontDestroyOnLoad only to root objects and warns otherwise.
            root.go.scene = Engine.ddol;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)Engine.FindObjectOfType(typeof(T)); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, isAsset;
        internal SceneData scene;
        private readonly Transform ownTransform;

        public GameObject() : this("New Game Object") { }

        // A Transform type among the types (RectTransform) becomes the object's transform.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // A new object goes into Engine.loading while that is set, else into Engine.active,
            // whereas Unity puts every new GameObject into the active scene.
            scene = Engine.loading ?? Engine.active;
            Type transformType = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            ownTransform = (Transform)Activator.CreateInstance(transformType);
            ownTransform.go = this;
            this.components.Add(ownTransform);
            Engine.objects.Add(this);
            foreach (Type t in components)
                if (t != transformType) AddComponent(t);
        }

        public Transform transform { get { return ownTransform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (ownTransform.parentT == null || ownTransform.parentT.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool wasActive = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return type.IsInstanceOfType(ownTransform) ? ownTransform : null;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.behaviours.Add(b);
                if (activeInHierarchy && Engine.InScene(this)) Engine.Wake(b);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        // Calls the method on every MonoBehaviour of the object.
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) received |= Engine.Send(b, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // An active object of the loaded scenes or of DontDestroyOnLoad; "a/b" matches the end of its path.
        public static GameObject Find(string name) { return Engine.Find(name); }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go == null ? null : go.transform; } }

        public override string name
        {
            get { return go == null ? base.name : go.name; }
            set { if (go == null) base.name = value; else go.name = value; }
        }

        public T GetComponent<T>() { return go == null ? default(T) : go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
    }

    // Made with new (no GameObject) it gets no messages but its coroutines and invokes run.
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledSent;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            System.Reflection.MethodInfo m = Engine.Method(GetType(), methodName, 0);
            if (m != null) return StartCoroutine(Engine.Run(this, m, null) as IEnumerator);
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, 0f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal double until;
        internal bool done;
    }

    // A scene load (SceneManager.LoadSceneAsync) or, as UnityWebRequestAsyncOperation, a web request.
    public class AsyncOperation : YieldInstruction
    {
        internal float progressValue;
        internal bool finished;
        internal SceneData scene;
        internal SceneManagement.LoadSceneMode mode;

        public float progress { get { return progressValue; } }

        public bool allowSceneActivation { get; set; } = true;

        public virtual bool isDone { get { return finished; } }
    }
}
