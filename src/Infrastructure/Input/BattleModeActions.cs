/*
 * Action ids in the battle mode map, cast to int when binding.
 */
namespace Code.Infrastructure.Input
{
    public enum BattleModeActions 
    {
        Movement,
        Watchment,
       
    }
}
