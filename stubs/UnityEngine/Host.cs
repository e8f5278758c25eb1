// Stand-in for Unity's engine: the frame loop, scene loading and the calls with which a host drives them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 1f / 60;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static bool loading;
        internal static string pendingScene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>シーン名ごとにシーンを組み立てるホストの処理</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string Scene { get; private set; }

        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            pendingScene = null;
            Scene = null;
            Errors.Clear();
            Time.realtimeSinceStartup = 0;
            Input.Reset();
            GUI.labels.Clear();
            Application.isMobilePlatform = false;
        }

        /// <summary>シーンの外に置くプレハブ</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        public static void Load(string name)
        {
            if (!Scenes.TryGetValue(name, out Action build))
            {
                Debug.Log("Error: Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null && !go.kept)
                {
                    DestroyNow(go);
                }
            }
            Scene = name;
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null)
                {
                    go.Wake();
                }
            }
        }

        public static void Frame()
        {
            Time.deltaTime = Step;
            // realtimeSinceStartup advances by exactly Step each frame, so it counts simulated
            // time, whereas Unity's follows the wall clock.
            Time.realtimeSinceStartup += Step;
            for (bool again = true; again;)
            {
                again = false;
                foreach (Component c in Live<Component>())
                {
                    if (!c.started && c.gameObject.activeInHierarchy)
                    {
                        c.started = again = true;
                        Send(c, "Start");
                    }
                }
            }
            // FixedUpdate runs exactly once per frame at 1/60 s here; Unity runs it on its own
            // fixed timestep, 0.02 s by default, zero or more times per frame.
            Each("FixedUpdate");
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                body.Step(Step);
            }
            Each("Update");
            GUI.labels.Clear();
            Each("OnGUI");
            List<GameObject> gone = destroyed.ToList();
            destroyed.Clear();
            gone.ForEach(DestroyNow);
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
            {
                Frame();
            }
        }

        /// <summary>物理の接触: 両方のオブジェクトへOnCollisionEnterを送る</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                foreach (Component c in self.components.ToList())
                {
                    if (self.inScene && self.activeInHierarchy)
                    {
                        Send(c, "OnCollisionEnter", new Collision { gameObject = other });
                    }
                }
            }
        }

        /// <summary>シーンで有効なオブジェクトにあるTのコンポーネント</summary>
        public static List<T> Live<T>()
        {
            return objects.Where(o => o.inScene && o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();
        }

        static void Each(string message)
        {
            foreach (Component c in Live<Component>())
            {
                if (c.started && c.gameObject.inScene && c.gameObject.activeInHierarchy)
                {
                    Send(c, message);
                }
            }
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            if (!methods.TryGetValue((c.GetType(), message), out MethodInfo m))
            {
                m = methods[(c.GetType(), message)] = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Debug.Log(e.InnerException);
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.gone)
            {
                return;
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            go.gone = true;
            foreach (Component c in go.components)
            {
                if (c.awoken)
                {
                    Send(c, "OnDestroy");
                }
            }
            go.transform.parent = null;
            objects.Remove(go);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host.pendingScene = sceneName;
        }
    }
}
