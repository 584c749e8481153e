// Stand-in for the Unity engine: the player loop, messages by name, contacts, time, input and log.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> live = new List<GameObject>();
        internal static List<(MonoBehaviour target, string method, float due, float rate)> invokes =
            new List<(MonoBehaviour, string, float, float)>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        public static IEnumerable<GameObject> roots => live.Where(g => g.transform.parent == null);

        // A new play session: nothing in the scene, time and input back to zero.
        public static void Reset()
        {
            live.Clear();
            invokes.Clear();
            touching.Clear();
            Time.time = 0;
            Input.horizontal = Input.vertical = 0;
            Input.jump = Input.mouseDown = false;
        }

        // Runs one frame: Start, Update, due invokes, then contacts.
        public static void RunFrame()
        {
            Time.time += Time.deltaTime;
            MonoBehaviour[] scripts = live.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour s in scripts.Where(s => !s.started).ToArray())
            {
                s.started = true;
                if (s.gameObject.live)
                    Send(s, "Start");
            }
            foreach (MonoBehaviour s in scripts)
                if (s.gameObject.live)
                    Send(s, "Update");
            for (int i = 0; i < invokes.Count; i++)
            {
                var (target, method, due, rate) = invokes[i];
                if (target.gameObject.live && Time.time >= due)
                {
                    invokes[i] = (target, method, due + rate, rate);
                    Send(target, method);
                }
            }
            Contacts();
            Input.mouseDown = false;
        }

        // Circles of two objects of different hierarchies that begin to overlap both get OnCollisionEnter2D,
        // and OnCollisionExit2D when they part.
        static void Contacts()
        {
            CircleCollider2D[] colliders = live.SelectMany(g => g.components).OfType<CircleCollider2D>().ToArray();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (a.transform.root == b.transform.root)
                        continue;
                    bool near = Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
                    if (near ? touching.Add((a, b)) : touching.Remove((a, b)))
                    {
                        string message = near ? "OnCollisionEnter2D" : "OnCollisionExit2D";
                        a.gameObject.SendMessage(message, new Collision2D { gameObject = b.gameObject });
                        b.gameObject.SendMessage(message, new Collision2D { gameObject = a.gameObject });
                    }
                }
        }

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            g.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(g);

        // Puts objects and their children in the scene, then sends Awake to all their components.
        internal static void Enter(params GameObject[] objects)
        {
            GameObject[] all = objects.SelectMany(Tree).ToArray();
            live.AddRange(all);
            foreach (Component c in all.SelectMany(g => g.components).ToArray())
                Send(c, "Awake");
        }

        // Calls a message by name, private ones too; an exception is printed and play goes on.
        internal static void Send(Component c, string methodName, object value = null)
        {
            MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                System.Console.WriteLine(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => 1f / 60;
    }

    // The host sets the axes, the Jump button and a mouse press, which lasts one frame.
    public static class Input
    {
        public static float horizontal, vertical;
        public static bool jump, mouseDown;

        public static float GetAxis(string axisName) =>
            axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0;

        public static bool GetButton(string buttonName) => buttonName == "Jump" && jump;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The build order: the host registers one builder a scene, returning the scene's root objects.
        public static List<System.Func<GameObject[]>> buildOrder = new List<System.Func<GameObject[]>>();
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.live.RemoveAll(g => !g.transform.root.gameObject.kept);
            active.buildIndex = sceneBuildIndex;
            Engine.Enter(buildOrder[sceneBuildIndex]());
        }
    }
}
