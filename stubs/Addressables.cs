// Stand-in for Unity Addressables: an asset's key is its file name under the output folder's Assets/.
using System.Text.Json;
using UnityEngine.InputSystem;

namespace UnityEngine.AddressableAssets
{
    public class AssetReference { }

    public record AsyncOperationHandle<T>(Task<T> Task);

    public static class Addressables
    {
        /// <summary>
        /// Reads the file synchronously and returns a finished task, unlike Unity Addressables,
        /// which loads in the background.
        /// </summary>
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key)
        {
            string path = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets"), key + ".*", SearchOption.AllDirectories).Single();
            string text = File.ReadAllText(path);
            object asset = path.EndsWith(".inputactions")
                ? InputActionAsset.FromJson(text)
                : JsonSerializer.Deserialize(text, typeof(T), new JsonSerializerOptions { IncludeFields = true });
            return new(Task.FromResult((T)asset));
        }
    }
}
