/*
 * StateMachine finds this state through its State attribute for CameraMode and
 * CameraStateMachineContext. EnterState binds the Watchment look action and seeds yaw and pitch
 * from the camera's current rotation, so entering does not snap the view. Each LateUpdate applies
 * the stored look delta and places the camera at the followed target's eye height. ExitState
 * unbinds the same two handlers, so the state can be left and entered again without doubled
 * callbacks.
 */
using Code.Infrastructure.Generators;
using Code.Infrastructure.Input;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Code.Infrastructure.Camera.CameraStates
{
    /// <summary>
    /// First-person camera that turns by look input and stays at the followed player's eye.
    /// </summary>
    [State(typeof(CameraMode), typeof(CameraStateMachineContext), ManualInherit = true)]
    public class CameraOpenMovementState : BaseCameraState
    {
        /// <summary>
        /// Height above the target's position, matching the height of the test scene's interactable
        /// sphere.
        /// </summary>
        private const float EYE_HEIGHT = 1.6f;
        /// <summary>
        /// Degrees per unit of look delta: a delta x of 10 turns yaw by 1 degree.
        /// </summary>
        private const float SENSITIVITY = 0.1f;
        private float _yaw;
        private float _pitch;
        /// <summary>
        /// Applied on every LateUpdate until cancelled and not scaled by frame time, so a held
        /// delta keeps turning at a fixed rate per frame.
        /// </summary>
        private Vector2 _lookDelta;

        public CameraOpenMovementState(CameraStateMachineContext context) : base(context) { }
        public override CameraMode MyState => CameraMode.OpenMovement;

        public override UniTask EnterState()
        {
            Context.InputService.BindActionPerformed((int)ActionMappings.OpenMovement, (int)OpenMovementActions.Watchment, LookPerformed);
            Context.InputService.BindActionCancelled((int)ActionMappings.OpenMovement, (int)OpenMovementActions.Watchment, LookCancelled);

            Vector3 euler = Context.cameraLoadedData.Camera.transform.rotation.eulerAngles;
            _yaw = euler.y;
            // eulerAngles gives 0 to 360; 350 becomes -10, so the clamp to -89.9..89.9 keeps a
            // camera looking slightly up, instead of forcing it to 89.9.
            _pitch = euler.x > 180f ? euler.x - 360f : euler.x;
            return UniTask.CompletedTask;
        }

        public override UniTask ExitState()
        {
            // Method group conversions to the same method and target compare equal, so these
            // removals take off the handlers added in EnterState.
            Context.InputService.UnbindActionPerformed((int)ActionMappings.OpenMovement, (int)OpenMovementActions.Watchment, LookPerformed);
            Context.InputService.UnbindActionCancelled((int)ActionMappings.OpenMovement, (int)OpenMovementActions.Watchment, LookCancelled);
            return UniTask.CompletedTask;
        }

        private void LookPerformed(InputAction.CallbackContext obj) => _lookDelta = obj.ReadValue<Vector2>();

        private void LookCancelled(InputAction.CallbackContext obj) => _lookDelta = Vector2.zero;

        public override void LateUpdate()
        {
            Transform camTransform = Context.cameraLoadedData.Camera.transform;
            // Yaw is not wrapped and may grow without limit; a positive y delta lowers pitch,
            // which turns the camera upward.
            _yaw += _lookDelta.x * SENSITIVITY;
            // Held short of straight up and down, where Euler angles flip.
            _pitch = Mathf.Clamp(_pitch - _lookDelta.y * SENSITIVITY, -89.9f, 89.9f);
            camTransform.rotation = Quaternion.Euler(_pitch, _yaw, 0);

            Transform target = Context.cameraLoadedData.Target;
            // Until InjectPlayer sets a target, the camera only rotates and stays where it is.
            if (target != null)
                camTransform.position = target.position + Vector3.up * EYE_HEIGHT;
        }
    }
}
