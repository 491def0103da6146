using UnityEngine.InputSystem;

namespace Code.Infrastructure.Utils.Extension
{
    /// <summary>
    /// Finds an action of an input asset by the int ids of the input enums.
    /// </summary>
    public static class InputActionAssetExtensions
    {
        public static InputAction GetAction(this InputActionAsset asset, int mapId, int actionId) =>
            asset.actionMaps[mapId].actions[actionId];
    }
}
