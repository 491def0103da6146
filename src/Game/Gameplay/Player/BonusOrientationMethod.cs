/*
 * Options for extra character orientation: none, toward gravity, or toward the ground slope plus
 * gravity.
 */
namespace Code.Game.Gameplay.Player
{
    public enum BonusOrientationMethod
    {
        None,
        TowardsGravity,
        TowardsGroundSlopeAndGravity,
    }
}
