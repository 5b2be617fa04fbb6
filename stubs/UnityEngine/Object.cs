// Stand-in for the Unity engine (not Unity's code): objects, components, transforms and behaviours,
// with only the members the game's scripts and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal static int ids;
        internal int id = ++ids;
        internal bool destroyed;
        public string name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Copy(original, position, rotation);
        }

        // Takes effect at the end of the frame, or after t seconds.
        public static void Destroy(Object obj, float t = 0)
        {
            // Casts to GameObject, so in this stub a component passed here throws
            // InvalidCastException, where Unity would destroy just that component.
            Engine.Destroy((GameObject)obj, t);
        }

        /// <summary>
        /// A component passed here throws on the cast in this stub, whereas Unity applies the call
        /// to the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live<T>().ToArray();
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = ReferenceEquals(a, null) || a.destroyed;
            bool bGone = ReferenceEquals(b, null) || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// An undefined tag just finds nothing and gives null in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs to the first yield now; the rest follows on the engine's clock.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Routine { owner = this, steps = routine });
        }

        public void Invoke(string methodName, float time)
        {
            Engine.routines.Add(new Engine.Routine { owner = this, method = methodName, due = Engine.now + time });
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            // Keeps the local position and rotation, so the world pose moves with the new parent,
            // while Unity's parent setter keeps the world pose.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
    }
}
