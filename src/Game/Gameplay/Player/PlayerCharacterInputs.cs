/*
 * Per-frame player input: the forward and right movement axes plus the current camera rotation.
 */
using UnityEngine;

namespace Code.Game.Gameplay.Player
{
    public struct PlayerCharacterInputs
    {
    
        public float MoveAxisForward;
        public float MoveAxisRight;
        public Quaternion CameraRotation;
    }
}
