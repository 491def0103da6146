/*
 * Top-level app states: the testing level and the battle mode layered on top of it.
 */
namespace Code.Infrastructure.App
{
    public enum AppStates
    {
        Testing,
        BattleState
    }
}
