/*
 * Four distance tiers for audio, from interior out to far.
 */
namespace Code.Infrastructure.Audio
{
    public enum AudioLODLevel
    {
        Interior,
        Close,
        Distant,
        Far
    }
}
