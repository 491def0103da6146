using Cysharp.Threading.Tasks;
using UnityEngine.AddressableAssets;

namespace Code.Infrastructure.Utils
{
    /// <summary>
    /// One config asset, loaded by the name of its type.
    /// </summary>
    public class SingleConfig<T>
    {
        public T Config { get; private set; }

        public async UniTask LoadConfig() =>
            Config = await Addressables.LoadAssetAsync<T>(typeof(T).Name).Task;
    }
}
