/*
 * Scene installer for the testing level. It registers the level data with the container builder.
 * Once the container is built, it injects the player through the player factory and publishes the
 * container under SceneId.Testing so the app states can find it. Dispose removes that entry again.
 */
using System;
using Code.Game.Gameplay.Player.Factory;
using Code.Infrastructure.SceneLoader;
using Cysharp.Threading.Tasks;
using R3;
using Reflex.Core;
using UnityEngine;

namespace Code.Game.TestingLevel
{
    public class TestingLevelSceneInstaller : MonoBehaviour, IInstaller, IDisposable
    {
        [SerializeField] private TestingLevelData testingLevelData;

        private ISceneContainerManager _sceneContainerManager;
        private IDisposable _onContainerBuildDisposable;
        
        public void InstallBindings(ContainerBuilder containerBuilder)
        {
            containerBuilder.RegisterValue(testingLevelData);
            // Wraps the builder's OnContainerBuilt event in an R3 observable, so the handler
            // receives the finished container.
            _onContainerBuildDisposable =
                Observable.FromEvent<Container>(
                        x => containerBuilder.OnContainerBuilt += x,
                        x => containerBuilder.OnContainerBuilt -= x)
                    .Subscribe(x => OnContainerBuilt(x).Forget());
        }

        private async UniTaskVoid OnContainerBuilt(Container container)
        {
            // Continues on a later player-loop tick before resolving anything from the container.
            await UniTask.Yield();
            container.Resolve<IPlayerFactory>().InjectPlayer(container);
            // Stops listening after the first build.
            _onContainerBuildDisposable.Dispose();
            _sceneContainerManager = container.Resolve<ISceneContainerManager>();
            // TestingState waits for this Add through ObserveDictionaryAdd before it positions the
            // player.
            _sceneContainerManager.ScenesContainers.Add(SceneId.Testing, container);
        }

        public void Dispose()
        {
            _sceneContainerManager.ScenesContainers.Remove(SceneId.Testing);
        }
    }
}
