/*
 * Wraps the InputActionAsset loaded under the key Controls. Maps and actions are addressed by
 * their position in the asset, so the order of the input enums must match the asset's order.
 * LoadConfigs must finish before any other method, since each of them indexes the loaded asset.
 */
using System;
using Code.Infrastructure.Utils.Extension;
using Cysharp.Threading.Tasks;
using UnityEngine.AddressableAssets;
using UnityEngine.InputSystem;

namespace Code.Infrastructure.Input
{
    /// <summary>
    /// Input through the Controls asset, whose maps and actions stand in the order of the input enums.
    /// </summary>
    public class InputService : IInputService, IInputServiceInitializer
    {
        private InputActionAsset _controls;

        public async UniTask LoadConfigs() =>
            _controls = await Addressables.LoadAssetAsync<InputActionAsset>("Controls").Task;

        /// <summary>
        /// The cast enum value is the index of the map, and handlers bound on its actions fire only
        /// while that map is enabled.
        /// </summary>
        public void EnableMap(ActionMappings actionMap) => _controls.actionMaps[(int)actionMap].Enable();

        public void DisableMap(ActionMappings actionMap) => _controls.actionMaps[(int)actionMap].Disable();

        /// <summary>
        /// Binding the same handler twice adds it twice, so it then runs twice per event.
        /// </summary>
        public void BindActionPerformed(int mapId, int actionId, Action<InputAction.CallbackContext> action) =>
            _controls.GetAction(mapId, actionId).performed += action;

        public void BindActionCancelled(int mapId, int actionId, Action<InputAction.CallbackContext> action) =>
            _controls.GetAction(mapId, actionId).canceled += action;

        /// <summary>
        /// Removing a handler that was never added leaves the event unchanged.
        /// </summary>
        public void UnbindActionPerformed(int mapId, int actionId, Action<InputAction.CallbackContext> action) =>
            _controls.GetAction(mapId, actionId).performed -= action;

        public void UnbindActionCancelled(int mapId, int actionId, Action<InputAction.CallbackContext> action) =>
            _controls.GetAction(mapId, actionId).canceled -= action;
    }
}
