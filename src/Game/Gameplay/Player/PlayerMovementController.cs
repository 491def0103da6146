/*
 * Start registers this component with the KinematicCharacterMotor, which then asks it for rotation
 * and velocity. SetInputs turns the stick axes into a world direction relative to the camera's yaw
 * and picks the facing, and both are cached until the next call. Freeze holds the player still
 * without clearing these inputs.
 */
using KinematicCharacterController;
using UnityEngine;

namespace Code.Game.Gameplay.Player
{
    /// <summary>
    /// Turns the player's inputs into the motor's velocity along the camera's yaw and its facing by OrientationMethod.
    /// </summary>
    public class PlayerMovementController : MonoBehaviour, ICharacterController
    {
        [SerializeField] private OrientationMethod orientationMethod = OrientationMethod.TowardsCamera;

        public float MoveSpeed;
        public bool Freeze;
        private Vector3 _moveInput;
        private Vector3 _lookInput;

        private void Start() => GetComponent<KinematicCharacterMotor>().CharacterController = this;

        public void SetInputs(ref PlayerCharacterInputs inputs)
        {
            Vector3 axes = new(inputs.MoveAxisRight, 0f, inputs.MoveAxisForward);
            // Diagonals are capped: (1, 1) has squared length 2 and becomes about (0.707, 0,
            // 0.707), while a half-tilted stick keeps half speed.
            if (axes.sqrMagnitude > 1f) axes.Normalize();

            // Pitch is dropped, so a camera looking 45 degrees down still moves the player level;
            // the open-movement camera clamps pitch to 89.9, which keeps this projection non-zero.
            Vector3 cameraPlanarDirection = Vector3.ProjectOnPlane(inputs.CameraRotation * Vector3.forward, Vector3.up).normalized;
            _moveInput = Quaternion.LookRotation(cameraPlanarDirection) * axes;
            // Facing by movement with no stick input gives a zero look vector, so UpdateRotation
            // keeps the current rotation.
            _lookInput = orientationMethod == OrientationMethod.TowardsCamera ? cameraPlanarDirection : _moveInput.normalized;
        }

        public void UpdateRotation(ref Quaternion currentRotation, float deltaTime)
        {
            if (!Freeze && _lookInput.sqrMagnitude > 0f)
                currentRotation = Quaternion.LookRotation(_lookInput);
        }

        public void UpdateVelocity(ref Vector3 currentVelocity, float deltaTime) =>
            currentVelocity = Freeze ? Vector3.zero : _moveInput * MoveSpeed;
    }
}
