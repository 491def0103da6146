using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Code.Infrastructure.Camera
{
    /// <summary>
    /// Creates the camera with its listener and the runner of its state machine, both kept across scene loads.
    /// </summary>
    public class CameraFactory : ICameraFactory
    {
        public UniTask<CameraStateMachineContext.CameraLoadedData> CreateCameraStateMachine()
        {
            GameObject cameraObject = new("Camera");
            cameraObject.AddComponent<AudioListener>();
            Object.DontDestroyOnLoad(cameraObject);
            return UniTask.FromResult(new CameraStateMachineContext.CameraLoadedData { Camera = cameraObject.AddComponent<UnityEngine.Camera>() });
        }

        public void CreateCameraStateMachineRunner(CameraStateMachine cameraStateMachine)
        {
            GameObject runner = new("CameraStateMachineRunner");
            runner.AddComponent<CameraStateMachineRunner>().CameraStateMachine = cameraStateMachine;
            Object.DontDestroyOnLoad(runner);
        }
    }
}
