namespace Code.Infrastructure.Audio
{
    /// <summary>
    /// A loaded clip as the audio factory lists it by partition and id.
    /// </summary>
    public class AudioReference
    {
    }
}
