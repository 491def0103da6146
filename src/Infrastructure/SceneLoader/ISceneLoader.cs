using System;
using Cysharp.Threading.Tasks;
using Reflex.Core;
using UnityEngine.SceneManagement;

namespace Code.Infrastructure.SceneLoader
{
    /// <summary>
    /// Loads and unloads scenes by id, building a scene container on request.
    /// </summary>
    public interface ISceneLoader
    {
        UniTask LoadSceneAsync(SceneId sceneId, LoadSceneMode mode, bool createContainer = false, Action<Scene, ContainerBuilder> installer = null);
        UniTask UnloadSceneAsync(SceneId sceneId);
    }
}
