// Stand-in for the Unity engine: objects, components, the player loop and the console log; Engine is the host's own API.
using System.Collections.Concurrent;
using System.Reflection;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// The target is cast to GameObject here, so a component throws; Unity accepts a component
        /// and keeps its whole GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).Kept = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new();
        internal readonly string Scene = SceneManager.Loading;
        internal bool Kept;
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new() { gameObject = this };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool Started;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (Started) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
    }

    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;
    }

    public class AudioListener : Behaviour { }
    public class AudioSource : Behaviour { }
    public class ParticleSystem : Component { }
    public class ScriptableObject : Object { }
    public class AsyncOperation { }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> _floats = new();
        /// <summary>
        /// Any name is stored here, while Unity warns when the controller has no such parameter.
        /// </summary>
        public void SetFloat(string name, float value) => _floats[name] = value;
        public float GetFloat(string name) => _floats.GetValueOrDefault(name);
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int value) => new() { value = value };
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second per frame, while Unity measures the real frame time.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float unscaledDeltaTime => deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine(exception);
    }

    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new();
        private static readonly Loop Context = new();
        private static List<Action> _nextFrame = new();

        public static void Reset()
        {
            Objects.Clear();
            _nextFrame.Clear();
            SceneManager.Loaded.Clear();
            Physics.Touching.Clear();
            InputAction.All.Clear();
            SynchronizationContext.SetSynchronizationContext(Context);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Awake, OnEnable and Start all run here at the next frame and only for enabled
                // behaviours; Unity calls Awake, and OnEnable for enabled ones, as soon as the
                // component is added, even if the behaviour is disabled.
                foreach (Behaviour behaviour in Behaviours().Where(b => !b.Started && b.enabled))
                {
                    behaviour.Started = true;
                    Send(behaviour, "Awake");
                    Send(behaviour, "OnEnable");
                    Send(behaviour, "Start");
                }
                Physics.SendTriggers();
                Call("Update");
                List<Action> due = _nextFrame;
                _nextFrame = new();
                due.ForEach(work => work());
                Context.Run();
                Call("LateUpdate");
            }
        }

        public static T Find<T>() => Objects.SelectMany(o => o.Components).OfType<T>().FirstOrDefault();

        internal static void NextFrame(Action work) => _nextFrame.Add(work);

        internal static void Send(Component component, string message, params object[] args)
        {
            try { component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        private static Behaviour[] Behaviours() => Objects.SelectMany(o => o.Components).OfType<Behaviour>().ToArray();

        private static void Call(string message)
        {
            foreach (Behaviour behaviour in Behaviours().Where(b => b.enabled && b.Started)) Send(behaviour, message);
        }

        private class Loop : SynchronizationContext
        {
            private readonly ConcurrentQueue<(SendOrPostCallback, object)> _posted = new();
            public override void Post(SendOrPostCallback work, object state) => _posted.Enqueue((work, state));

            public void Run()
            {
                while (_posted.TryDequeue(out var item)) item.Item1(item.Item2);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer { }
}
