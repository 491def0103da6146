using UnityEngine;

namespace Code.Game.Gameplay.Player.Factory
{
    /// <summary>
    /// Settings of the player that the factory builds.
    /// </summary>
    public class PlayerFactorySettings : ScriptableObject
    {
        public float moveSpeed;
    }
}
