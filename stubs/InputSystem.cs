// Stand-in for UnityEngine.InputSystem: action maps read from .inputactions JSON; the host performs and cancels the actions.
using System.Text.Json;

namespace UnityEngine.InputSystem
{
    public class InputActionAsset : ScriptableObject
    {
        public InputActionMap[] actionMaps { get; private set; }

        /// <summary>
        /// Only map and action names are read from the JSON here; bindings are ignored, unlike
        /// Unity's FromJson, which builds them too.
        /// </summary>
        public static InputActionAsset FromJson(string json) => new()
        {
            actionMaps = JsonDocument.Parse(json).RootElement.GetProperty("maps").EnumerateArray().Select(m => new InputActionMap(m)).ToArray()
        };
    }

    public class InputActionMap
    {
        internal bool Enabled;
        public InputAction[] actions { get; }

        internal InputActionMap(JsonElement map)
        {
            string name = map.GetProperty("name").GetString();
            actions = map.GetProperty("actions").EnumerateArray().Select(a => new InputAction(this, name + "/" + a.GetProperty("name").GetString())).ToArray();
        }

        public void Enable() => Enabled = true;

        public void Disable()
        {
            Enabled = false;
            foreach (InputAction action in actions) action.Stop();
        }
    }

    public class InputAction
    {
        internal static readonly Dictionary<string, InputAction> All = new();
        private readonly InputActionMap _map;
        private bool _inProgress;
        public event Action<CallbackContext> performed, canceled;

        internal InputAction(InputActionMap map, string path)
        {
            _map = map;
            All[path] = this;
        }

        public static InputAction Find(string path) => All.GetValueOrDefault(path);

        public void Perform(object value = null)
        {
            if (!_map.Enabled) return;
            _inProgress = true;
            performed?.Invoke(new CallbackContext(value));
        }

        public void Cancel()
        {
            if (_map.Enabled) Stop();
        }

        internal void Stop()
        {
            if (!_inProgress) return;
            _inProgress = false;
            canceled?.Invoke(default);
        }

        public readonly struct CallbackContext
        {
            private readonly object _value;
            internal CallbackContext(object value) => _value = value;
            /// <summary>
            /// A stored value of another type reads as default here, where Unity's ReadValue throws
            /// InvalidOperationException.
            /// </summary>
            public T ReadValue<T>() => _value is T value ? value : default;
        }
    }
}
