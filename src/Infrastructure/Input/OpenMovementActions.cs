/*
 * Action ids in the open movement map, cast to int when binding.
 */
namespace Code.Infrastructure.Input
{
    public enum OpenMovementActions 
    {
        Movement,
        Watchment,
        Interact
    }
}
