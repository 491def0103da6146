/*
 * Action ids in the debug map; holds the battle mode toggle.
 */
namespace Code.Infrastructure.Input
{
    public enum DebugActions 
    {
        ToggleBattleMode,
    }
}
