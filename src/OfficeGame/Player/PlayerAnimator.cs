using KinematicCharacterController;
using UnityEngine;

namespace Code.OfficeGame.Player
{
    /// <summary>
    /// Gives the player's Animator the motor's speed each frame.
    /// </summary>
    public class PlayerAnimator : MonoBehaviour
    {
        private Animator _animator;
        private KinematicCharacterMotor _motor;

        private void Start()
        {
            _animator = GetComponent<Animator>();
            _motor = GetComponent<KinematicCharacterMotor>();
        }

        private void Update() => _animator.SetFloat("Speed", _motor.Velocity.magnitude);
    }
}
