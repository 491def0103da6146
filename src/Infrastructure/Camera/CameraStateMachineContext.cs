using Code.Infrastructure.Input;
using UnityEngine;

namespace Code.Infrastructure.Camera
{
    /// <summary>
    /// What the camera states share: input and the loaded camera with the target it follows.
    /// </summary>
    public class CameraStateMachineContext
    {
        public IInputService InputService;
        public CameraLoadedData cameraLoadedData;

        /// <summary>
        /// The camera and the transform that the open-movement camera follows.
        /// </summary>
        public class CameraLoadedData
        {
            public UnityEngine.Camera Camera;
            public Transform Target;
        }
    }
}
