/*
 * Creates particle pools from a config entry and a prefab, and deletes them by partition and id.
 */
using UnityEngine;

namespace Code.Infrastructure.Particles
{
    public interface IParticlePoolManagerForFabric
    {
        public void CreatePoolOfParticles(ParticleInfo particleInfoConfig,ParticleSystem particleSystemPrefab);
        public void DeletePoolOfParticles(ParticlePartition partition, int id);
    }
}
