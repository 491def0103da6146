/*
 * Input action maps, cast to int as map ids for the input service.
 */
namespace Code.Infrastructure.Input
{
    public enum ActionMappings
    {
        Debug,
        OpenMovement,
        BattleMode
    }
}
