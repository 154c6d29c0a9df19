// Stand-in for the Unity engine: objects, components, messages' owners and coroutines. Not the engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Engine.Clone(original, (position, rotation));
        public static void Destroy(Object obj, float t = 0) => Engine.destroying.Add((obj, Time.time + t - 0.0001f));
        public static T FindObjectOfType<T>() => Engine.Active<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() => Engine.Active<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        internal bool prefab;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string value) => tag == value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            // SetActive sends no OnEnable or OnDisable in this stub, unlike Unity.
            activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = Attach(new T());
            Engine.Wake(this);
            return component;
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Step())
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeAt;

        // Runs to the next yield; false once the routine has ended.
        internal bool Step()
        {
            if (!routine.MoveNext())
                return false;
            wakeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds - 0.0001f : Time.deltaTime / 2);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Keeps world values; moving an object moves its children with it.
    public class Transform : Component
    {
        Vector3 place;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// Angles are world values, and changing them does not turn or move the children, unlike
        /// Unity, where children orbit and turn with their parent; localScale likewise changes
        /// nothing.
        /// </summary>
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get => place;
            set
            {
                Vector3 move = value - place;
                place = value;
                foreach (var child in children)
                    child.position += move;
            }
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Quaternion rotation { get => new Quaternion { eulerAngles = eulerAngles }; set => eulerAngles = value.eulerAngles; }
        public Quaternion localRotation => new Quaternion { eulerAngles = eulerAngles - (parent ? parent.eulerAngles : Vector3.zero) };
        float Angle => eulerAngles.z * Mathf.PI / 180;
        public Vector3 up => new Vector3(-System.MathF.Sin(Angle), System.MathF.Cos(Angle), 0);
        public Vector3 right => new Vector3(System.MathF.Cos(Angle), System.MathF.Sin(Angle), 0);
        /// <summary>
        /// forward is always (0, 0, 1) here, whatever the rotation, unlike Unity.
        /// </summary>
        public Vector3 forward => new Vector3(0, 0, 1);
    }
}
