using Code.Infrastructure.StateMachine;

namespace Code.Infrastructure.Camera.CameraStates
{
    /// <summary>
    /// Base of the camera modes.
    /// </summary>
    public abstract class BaseCameraState : BaseState<CameraMode, CameraStateMachineContext>
    {
        protected BaseCameraState(CameraStateMachineContext context) : base(context)
        {
        }
    }
}
