/*
 * Choices for what a character turns to face: the camera or its movement direction.
 */
namespace Code.Game.Gameplay.Player
{
    public enum OrientationMethod
    {
        TowardsCamera,
        TowardsMovement,
    }
}
