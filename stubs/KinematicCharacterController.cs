// Stand-in for Kinematic Character Controller: the motor moves its transform as its controller asks, a sphere in place of its capsule.
using UnityEngine;

namespace KinematicCharacterController
{
    public interface ICharacterController
    {
        void UpdateRotation(ref Quaternion currentRotation, float deltaTime);
        void UpdateVelocity(ref Vector3 currentVelocity, float deltaTime);
    }

    public class KinematicCharacterMotor : MonoBehaviour
    {
        public ICharacterController CharacterController;
        public Vector3 Velocity { get; private set; }

        private void Awake() => gameObject.AddComponent<SphereCollider>();

        private void Update()
        {
            Quaternion rotation = transform.rotation;
            CharacterController.UpdateRotation(ref rotation, Time.deltaTime);
            transform.rotation = rotation;
            Vector3 velocity = Velocity;
            CharacterController.UpdateVelocity(ref velocity, Time.deltaTime);
            Velocity = velocity;
            // Position changes by velocity times frame time with no collision or ground checks,
            // unlike the real motor, which sweeps its capsule through the world.
            transform.position += velocity * Time.deltaTime;
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            transform.position = position;
            transform.rotation = rotation;
        }
    }
}
