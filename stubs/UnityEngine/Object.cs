// Stand-in for the Unity engine: objects, components and the scene graph, plainly.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object, or a component of one, equals null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Alive(a), Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        static Object Alive(Object o) => o is null || ((o as Component)?.gameObject ?? o).destroyed ? null : o;

        // Places a copy of a prefab in the scene and sends Awake to its components.
        public static Object Instantiate(Object original) =>
            Instantiate(original, ((GameObject)original).transform.position, new Quaternion());

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            Engine.Enter(copy);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            foreach (GameObject g in Engine.Tree((GameObject)obj))
            {
                Engine.live.Remove(g);
                g.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    // new GameObject(name) is an asset (a prefab) until a scene or Instantiate puts it in the scene.
    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        internal bool live => Engine.live.Contains(this);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value)
        {
            if (live)
                foreach (Component c in components.ToArray())
                    Engine.Send(c, methodName, value);
        }

        public static GameObject FindWithTag(string tag) => Engine.live.Find(g => g.tag == tag);

        public override string ToString() => name + " (UnityEngine.GameObject)";

        // Copies each component field by field and the children under the copy.
        internal GameObject Copy(Transform parent)
        {
            GameObject g = (GameObject)MemberwiseClone();
            g.components = components.ConvertAll(c => c.Clone(g));
            g.transform.children = new List<Transform>();
            g.transform.parent = parent;
            foreach (Transform child in transform.children)
                child.gameObject.Copy(g.transform);
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

        internal Component Clone(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add((this, methodName, Time.time + time, repeatRate));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }

    // No rotation in this 2D game: a child's position is its parent's plus its local offset,
    // x mirrored by the parent's localScale.x.
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform = value; value?.children.Add(this); }
        }

        internal Transform root => parent == null ? this : parent.root;

        // Only roots are moved by the scripts.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position
                + new Vector3(localPosition.x * parent.localScale.x, localPosition.y, localPosition.z);
            set => localPosition = value;
        }

        public Quaternion rotation => new Quaternion();

        public Vector3 TransformDirection(Vector3 direction) => direction;

        public void Translate(Vector3 translation) => position += translation;
    }
}
