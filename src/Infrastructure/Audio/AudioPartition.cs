/*
 * Partitions grouping audio clips that are loaded and unloaded together.
 */
namespace Code.Infrastructure.Audio
{
    public enum AudioPartition
    {
        Music = 0,
        UI = 1,
        SFX = 2
    }
}
