/*
 * Feeds the movement controller on the same object from the open-movement input map. Construct
 * binds Movement performed and cancelled to store the latest stick vector, and Interact to a
 * raycast from the camera. Each Update packs that vector with the camera's rotation into
 * PlayerCharacterInputs for SetInputs. Update does nothing until injection has supplied the camera
 * state machine, and the controller reference comes from Start.
 */
using Code.Game.Gameplay.Player;
using Code.Game.OfficeGame.Entities;
using Code.Infrastructure.Camera;
using Code.Infrastructure.Input;
using Reflex.Attributes;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Code.Game.Cleaning.Player
{
    /// <summary>
    /// Hands open-movement input with the camera's rotation to the movement controller, and interacts with what the
    /// camera looks at.
    /// </summary>
    public class PlayerControlsProvider : MonoBehaviour
    {
        /// <summary>
        /// Reach of the interact raycast in world units.
        /// </summary>
        private const float INTERACT_DISTANCE = 5f;
        private CameraStateMachine _cameraStateMachine;
        private PlayerMovementController _movementController;
        /// <summary>
        /// Holds the last performed value until the next performed or cancelled event.
        /// </summary>
        private Vector2 _movement;

        /// <summary>
        /// Injection comes after the player's Start, so the actions are bound here.
        /// </summary>
        [Inject]
        private void Construct(IInputService inputService, CameraStateMachine cameraStateMachine)
        {
            _cameraStateMachine = cameraStateMachine;
            inputService.BindActionPerformed((int)ActionMappings.OpenMovement, (int)OpenMovementActions.Movement, SetMovement);
            // Cancel clears the stored vector, so releasing the stick stops the player on the next
            // Update.
            inputService.BindActionCancelled((int)ActionMappings.OpenMovement, (int)OpenMovementActions.Movement, ResetMovement);
            inputService.BindActionPerformed((int)ActionMappings.OpenMovement, (int)OpenMovementActions.Interact, Interact);
        }

        /// <summary>
        /// PlayerFactory adds PlayerMovementController to the same object before this component.
        /// </summary>
        private void Start() => _movementController = GetComponent<PlayerMovementController>();

        private void SetMovement(InputAction.CallbackContext obj) => _movement = obj.ReadValue<Vector2>();

        private void ResetMovement(InputAction.CallbackContext obj) => _movement = Vector2.zero;

        private void Update()
        {
            // Update can run before Construct has supplied the camera state machine, and there is
            // nothing to send until then.
            if (_cameraStateMachine == null)
                return;
            // Stick y drives forward and x drives right, so (0, 1) walks along the camera's
            // flattened forward.
            PlayerCharacterInputs inputs = new()
            {
                MoveAxisForward = _movement.y,
                MoveAxisRight = _movement.x,
                CameraRotation = _cameraStateMachine.Camera.transform.rotation
            };
            _movementController.SetInputs(ref inputs);
        }

        /// <summary>
        /// Disabled, the controls leave the player standing.
        /// </summary>
        private void OnDisable()
        {
            _movement = Vector2.zero;
            // Update is called directly because a disabled behaviour gets no Update, and the
            // controller would otherwise keep the last non-zero input.
            Update();
        }

        private void Interact(InputAction.CallbackContext obj)
        {
            Transform camTransform = _cameraStateMachine.Camera.transform;
            // Only the first collider hit counts, so any collider between the camera and an entity
            // within 5 units stops the interaction.
            if (Physics.Raycast(camTransform.position, camTransform.forward, out RaycastHit hit, INTERACT_DISTANCE)
                && hit.collider.TryGetComponent(out InteractableEntity entity))
                entity.Interact();
        }
    }
}
