using UnityEngine;

namespace Code.Infrastructure.Camera
{
    /// <summary>
    /// Runs the camera state machine's Update and LateUpdate each frame.
    /// </summary>
    public class CameraStateMachineRunner : MonoBehaviour
    {
        public CameraStateMachine CameraStateMachine;

        private void Update() => CameraStateMachine.Update();

        private void LateUpdate() => CameraStateMachine.LateUpdate();
    }
}
