/*
 * Start launches Boot, which loads the input asset, creates the camera and its state machine
 * runner, and registers the scene container manager, input service and camera in the project
 * container. It then fills the app context, builds the app state machine and switches to the
 * Testing state. The order matters, because the input asset must be loaded before the camera
 * states and player controls bind actions on it.
 */
using Code.Infrastructure.Audio;
using Code.Infrastructure.Camera;
using Code.Infrastructure.Input;
using Code.Infrastructure.SceneLoader;
using Cysharp.Threading.Tasks;
using Reflex.Core;
using UnityEngine;

namespace Code.Infrastructure.App
{
    /// <summary>
    /// The start: creates the services, the camera and the project container, then enters the Testing state.
    /// </summary>
    public class Bootstrapper : MonoBehaviour
    {
        /// <summary>
        /// Start cannot be awaited, so Boot runs detached and continues over later frames as its
        /// awaits resume.
        /// </summary>
        private void Start() => Boot().Forget();

        private async UniTask Boot()
        {
            InputService inputService = new();
            // Every InputService method indexes the loaded asset, so no action can be bound before
            // this await has finished.
            await inputService.LoadConfigs();

            CameraFactory cameraFactory = new();
            CameraStateMachine camera = new(new CameraStateMachineContext
            {
                InputService = inputService,
                cameraLoadedData = await cameraFactory.CreateCameraStateMachine()
            });
            cameraFactory.CreateCameraStateMachineRunner(camera);

            SceneContainerManager sceneContainerManager = new();
            // The scene loader takes this container as the parent of each scene container, so
            // scene objects can resolve these three values, while the audio service and scene
            // loader are reached only through the context.
            Container projectContainer = new ContainerBuilder()
                .RegisterValue(sceneContainerManager, typeof(ISceneContainerManager))
                .RegisterValue(inputService, typeof(IInputService))
                .RegisterValue(camera)
                .Build();

            AppStateMachineContext context = new()
            {
                InputService = inputService,
                SceneLoader = new SceneLoader.SceneLoader(projectContainer),
                SceneContainerManager = sceneContainerManager,
                Camera = camera,
                AudioService = new AudioService()
            };
            // States are created inside this constructor and hold the context object, so they see
            // StateMachine once it is assigned here.
            context.StateMachine = new AppStateMachine(context);
            await context.StateMachine.SwitchState(AppStates.Testing);
        }
    }
}
