/*
 * Places the player at a start location on construction: it builds a position record, starts an
 * additive load of the scene matching its location, and moves the character motor to the recorded
 * position and rotation.
 */
using Code.Infrastructure.SceneLoader;
using KinematicCharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Code.Game.OfficeGame.Location
{
    public class PlayerLocationManager
    {
        private ISceneLoader _sceneLoader;
        
        public PlayerLocationManager(ISceneLoader sceneLoader, KinematicCharacterMotor kinematicCharacterMotor)
        {
            _sceneLoader = sceneLoader;

            PlayerLastPositionData playerPositionData = new()
            {
                Position = Vector3.zero,
                Rotation = Quaternion.identity,
                LocationID = LocationIDs.TestOffice
            };

            // The location enum is cast straight to SceneId, so each LocationIDs value must equal
            // the number of the scene it names. The load is not awaited, so the motor moves before
            // the scene has finished loading.
            _sceneLoader.LoadSceneAsync((SceneId)playerPositionData.LocationID,LoadSceneMode.Additive);
            
            kinematicCharacterMotor.SetPositionAndRotation(playerPositionData.Position, playerPositionData.Rotation);
        }
    }
    
    /// <summary>
    /// Position, rotation and location id of the player, grouped so that one value picks both a
    /// scene and a spawn pose.
    /// </summary>
    public struct PlayerLastPositionData
    {
        public Vector3 Position;
        public Quaternion Rotation;
        public LocationIDs LocationID;
    }
}
