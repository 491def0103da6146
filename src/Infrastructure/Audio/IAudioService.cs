/*
 * Contract for playing and controlling sounds. A sound is picked by partition plus integer id,
 * routed to an audio group, and placed either at a world position or under a parent transform;
 * each play method comes in both forms. Mixer parameters and group volumes change over a given
 * time, with an optional completion callback and cancellation source.
 */
using System;
using System.Threading;
using Code.Infrastructure.Utils;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.Audio;

namespace Code.Infrastructure.Audio
{
   public interface IAudioService
    {
        /// <summary>
        /// Fire-and-forget one-shot. With the defaults, the sound plays at the world origin with
        /// the non-attenuated NoBlend source type.
        /// </summary>
        public UniTaskVoid PlayOneShot(
            AudioPartition groupPartition, int id,
            AudioGroupType audioGroupType,
            Vector3 position = default,
            AudioSourceType sourceType = AudioSourceType.NoBlend,
            AudioSource audioSource = null,
            bool isLOD = false);
        /// <summary>
        /// The repeating variant also accepts an optional cancellation source.
        /// </summary>
        public UniTaskVoid PlayRepeatedly(
            AudioPartition groupPartition, int id,
            AudioGroupType audioGroupType,
            Vector3 position = default,
            AudioSourceType sourceType = AudioSourceType.NoBlend,
            AudioSource audioSource = null, 
            CancellationTokenSource cancellationTokenSource = null);
        public void CancelMusic(AudioPartition groupPartition, int id);
        void ReleaseCancellationSource(AudioPartition groupPartition, int id);
        UniTask ApplyParameter(
            string effectName,
            float value,
            float time,
            Action callback = null,
            CancellationTokenSource cts = null);
        UniTask ChangeGroupVolume(
            AudioGroupType groupType,
            float value,
            float time,
            Action callback = null,
            CancellationTokenSource cts = null);
        /// <summary>
        /// Sets which AudioListener the service uses; TestingState passes the camera's listener.
        /// </summary>
        void SetAudioListener(AudioListener listener);
        UniTaskVoid PlayRepeatedly(
            AudioPartition groupPartition,
            int id,
            AudioGroupType audioGroupType,
            Transform parent,
            AudioSourceType sourceType = AudioSourceType.NoBlend,
            AudioSource audioSource = null,
            CancellationTokenSource cancellationTokenSource = null);
        UniTaskVoid PlayOneShot(AudioPartition groupPartition,
            int id, 
            AudioGroupType audioGroupType, 
            Transform parent,
            AudioSourceType sourceType = AudioSourceType.NoBlend,
            AudioSource audioSource = null);
    }
}
