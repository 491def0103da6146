/*
 * Camera-mode state machine; its base constructor builds one instance of each [State] class
 * declared for CameraMode and this context.
 */
using Code.Infrastructure.StateMachine;

namespace Code.Infrastructure.Camera
{
    /// <summary>
    /// Switches the camera between its modes.
    /// </summary>
    public class CameraStateMachine : StateMachine<CameraMode, CameraStateMachineContext>
    {
        public CameraStateMachine(CameraStateMachineContext context) : base(context)
        {
        }

        /// <summary>
        /// cameraLoadedData must be set on the context before this is read.
        /// </summary>
        public UnityEngine.Camera Camera => Context.cameraLoadedData.Camera;
    }
}
