/*
 * Looks up Addressables config references by type: one asset reference, or a string for many.
 */
using UnityEngine.AddressableAssets;

namespace Code.Infrastructure.Configs
{
    public interface IConfigLocator
    {
        AssetReference TryGetConfigAssetReference<T>();
        string TryGetManyConfigAssetReferences<T>();
    }
}
