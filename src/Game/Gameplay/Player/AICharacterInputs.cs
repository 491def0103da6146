/*
 * Input for an AI-driven character: a world-space move vector and a look rotation.
 */
using UnityEngine;

namespace Code.Game.Gameplay.Player
{
    public struct AICharacterInputs
    {
        public Vector3 MoveVector;
        public Quaternion Look;
    }
}
