// Stand-in for the Unity engine (UnityEngine), written for this project because Unity can't be had here:
// objects, components and the parent/child tree, with only the members that src/ and the example host call.
// Transforms compose by translation only (the scene's parents are neither rotated nor scaled).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string myName;
        internal bool destroyed;

        public virtual string name { get => myName; set => myName = value; }

        // as in Unity, a destroyed object compares equal to null
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : IsNull(this) && other == null;
        public override int GetHashCode() => base.GetHashCode();
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static T Instantiate<T>(T original) where T : Object => PlayerLoop.Instantiate(original);
        public static void Destroy(Object obj) => PlayerLoop.Destroy(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal readonly int order;
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            order = PlayerLoop.Register(this);
        }

        /// <summary>
        /// Only sets the flag; unlike Unity, no OnEnable or OnDisable is called on the components.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(new T());

        internal Component AddComponent(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            PlayerLoop.SceneObjects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform myParent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => myParent == null ? localPosition : myParent.position + localPosition;
            set => localPosition = myParent == null ? value : value - myParent.position;
        }

        // like Unity's parent setter, the world position stays
        public Transform parent
        {
            get => myParent;
            set
            {
                Vector3 worldPosition = position;
                myParent?.children.Remove(this);
                myParent = value;
                value?.children.Add(this);
                position = worldPosition;
            }
        }

        /// <summary>
        /// Matches a direct child by exact name only; Unity's Find also takes a path such as "a/b".
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(System.Collections.IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
        public void StopAllCoroutines() => PlayerLoop.StopCoroutines(this);
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }
}
