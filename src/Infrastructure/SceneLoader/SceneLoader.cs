using System;
using Cysharp.Threading.Tasks;
using Reflex.Core;
using Reflex.Injectors;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Code.Infrastructure.SceneLoader
{
    /// <summary>
    /// Loads scenes by id; a scene's container takes the project container as parent and the installers of the scene's
    /// root objects, then the given installer, and injects the scene's objects.
    /// </summary>
    public class SceneLoader : ISceneLoader
    {
        private readonly Container _projectContainer;

        public SceneLoader(Container projectContainer)
        {
            _projectContainer = projectContainer;
        }

        public async UniTask LoadSceneAsync(SceneId sceneId, LoadSceneMode mode, bool createContainer = false, Action<Scene, ContainerBuilder> installer = null)
        {
            await SceneManager.LoadSceneAsync(sceneId.ToString(), mode);
            if (!createContainer)
                return;

            Scene scene = SceneManager.GetSceneByName(sceneId.ToString());
            ContainerBuilder builder = new ContainerBuilder().SetParent(_projectContainer);
            foreach (GameObject root in scene.GetRootGameObjects())
            foreach (IInstaller sceneInstaller in root.GetComponents<IInstaller>())
                sceneInstaller.InstallBindings(builder);
            installer?.Invoke(scene, builder);

            Container container = builder.Build();
            foreach (GameObject root in scene.GetRootGameObjects())
                GameObjectInjector.InjectRecursive(root, container);
        }

        public async UniTask UnloadSceneAsync(SceneId sceneId) =>
            await SceneManager.UnloadSceneAsync(sceneId.ToString());
    }
}
