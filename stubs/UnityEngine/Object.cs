// Stand-in for Unity's engine: objects, components and the hierarchy that the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here: passing a component throws
            // InvalidCastException, whereas Unity clones its GameObject and returns the copied
            // component.
            var source = (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            copy.Wake();
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = ((GameObject)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, parent);
            copy.activeSelf = source.activeSelf;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                // Every instance field is copied, private and non-serialized ones included, and
                // nested objects stay shared; Unity copies only serialized fields and copies
                // serializable classes by value.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Array array)
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            copy.SetValue(Mapped(copy.GetValue(i), map), i);
                        }
                        value = copy;
                    }
                    f.SetValue(to, Mapped(value, map));
                }
            }
        }

        static object Mapped(object value, Dictionary<Object, Object> map)
        {
            return value is Object o && map.TryGetValue(o, out Object copy) ? copy : value;
        }

        public static void Destroy(Object obj)
        {
            // Only GameObjects are destroyed here; a component passed in is ignored, whereas Unity
            // removes it from its object.
            if (obj is GameObject go)
            {
                Host.destroyed.Add(go);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool kept;
        internal bool gone;

        public GameObject(string name) : this(name, null)
        {
        }

        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            activeSelf = true;
            var t = new Transform();
            t.gameObject = this;
            components.Add(t);
            t.parent = parent;
            Host.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get; internal set; }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool inScene { get { return !gone && !transform.root.gameObject.prefab; } }

        /// <summary>
        /// Unlike Unity, this sends no OnEnable or OnDisable; activating an object only delivers a
        /// first Awake.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        // 有効になったコンポーネントへAwakeを送る
        internal void Wake()
        {
            if (Host.loading || !inScene || !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components.ToList())
            {
                if (!c.awoken)
                {
                    c.awoken = true;
                    Host.Send(c, "Awake");
                }
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Wake();
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            Wake();
            return c;
        }

        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(o => o.name == name && o.inScene && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// position is stored separately on each transform, so moving a parent leaves its children
        /// where they are; in Unity, children follow their parent.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        // Unityの固定ステップ0.02秒分の力積
        public void AddForce(Vector3 force) { velocity += force * (0.02f / mass); }

        public void ResetInertiaTensor()
        {
        }

        /// <summary>
        /// Only velocity and angular velocity are integrated here, with no gravity or collisions,
        /// both of which Unity's physics applies.
        /// </summary>
        internal void Step(float dt)
        {
            position += velocity * dt;
            float degrees = angularVelocity.magnitude * dt * 180 / (float)Math.PI;
            rotation = Quaternion.AngleAxis(degrees, angularVelocity) * rotation;
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// Any live camera counts here; Unity returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Host.Live<Camera>().FirstOrDefault(); } }

        // 縦60度の透視投影で画面の点をワールド座標へ
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float half = (float)Math.Tan(Math.PI / 6) * p.z;
            var local = new Vector3((p.x / Screen.width * 2 - 1) * half * Screen.width / Screen.height, (p.y / Screen.height * 2 - 1) * half, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }

        public void PlayOneShot(AudioClip clip) { Debug.Log("PlayOneShot " + clip?.name); }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Texture2D : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name }; }
    }

    public static class Resources
    {
        // 出力先の Resources フォルダーから path.png を読む
        public static Object Load(string path)
        {
            // Only PNG files under the output folder are found, and each loads as a Texture2D
            // sized from the file header; Unity loads any asset type from the Resources folders
            // built into the player.
            string suffix = ("/Resources/" + path + ".png").Replace('/', System.IO.Path.DirectorySeparatorChar);
            string file = System.IO.Directory.EnumerateFiles(AppContext.BaseDirectory, "*.png", System.IO.SearchOption.AllDirectories).FirstOrDefault(f => f.EndsWith(suffix));
            if (file == null)
            {
                return null;
            }
            byte[] png = System.IO.File.ReadAllBytes(file);
            return new Texture2D { name = path, width = BigEndian(png, 16), height = BigEndian(png, 20) };
        }

        static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Application
    {
        public static bool isMobilePlatform { get; set; }
    }
}
