namespace Code.Infrastructure.Particles
{
    /// <summary>
    /// Groups particle systems for loading and releasing together.
    /// </summary>
    public enum ParticlePartition
    {
    }
}
