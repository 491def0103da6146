/*
 * Holds the services shared by every app state; Bootstrapper fills it and sets StateMachine last,
 * after the machine has been built with this same context.
 */
using Code.Infrastructure.Audio;
using Code.Infrastructure.Camera;
using Code.Infrastructure.Input;
using Code.Infrastructure.SceneLoader;

namespace Code.Infrastructure.App
{
    /// <summary>
    /// The services that the app states use.
    /// </summary>
    public class AppStateMachineContext
    {
        public AppStateMachine StateMachine;
        public IInputService InputService;
        public ISceneLoader SceneLoader;
        public ISceneContainerManager SceneContainerManager;
        public CameraStateMachine Camera;
        public IAudioService AudioService;
    }
}
