namespace Code.Infrastructure.Audio
{
    /// <summary>
    /// Specifies the spatial behavior of an <see cref="UnityEngine.AudioSource"/> used by audio systems.
    /// </summary>
    public enum AudioSourceType
    {
        /// <summary>
        /// Full 3D audio source with complete spatial blending.
        /// May fade out at distance and be fully muted in Mixer during extreme distances (like some kind of culling).
        /// </summary>
        Full3D,

        /// <summary>
        /// Audio source that applies panning and spatial positioning 
        /// but keeps volume consistent regardless of distance (no attenuation).
        /// </summary>
        NoBlend
    }
}
