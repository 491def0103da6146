namespace Code.Infrastructure.Particles
{
    /// <summary>
    /// The partition and id that a particle pool is kept under.
    /// </summary>
    public class ParticleInfo
    {
        public ParticlePartition Partition;
        public int Id;
    }
}
