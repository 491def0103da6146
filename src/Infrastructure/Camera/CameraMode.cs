/*
 * Camera states: none, open movement, and battle-mode spectator flight.
 */
namespace Code.Infrastructure.Camera
{
    public enum CameraMode
    {
        None,
        OpenMovement,
        BattleMode
    }
}
