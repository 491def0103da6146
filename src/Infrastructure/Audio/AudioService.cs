/*
 * Keeps the listener that spatial sounds are heard from. Every playback, cancellation, mixer
 * parameter and volume method throws NotSupportedException. These methods are expression bodies
 * and not async, so the exception is thrown at the call itself rather than stored in the returned
 * task, and a caller's Forget or await is never reached.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Code.Infrastructure.Audio
{
    /// <summary>
    /// Keeps the listener that spatial sounds are heard from; playback and the mixer are not supported here.
    /// </summary>
    public class AudioService : IAudioService
    {
        private AudioListener _audioListener;

        public void SetAudioListener(AudioListener listener) => _audioListener = listener;

        /// <summary>
        /// Throws before any task exists, so no sound plays and the audio source argument is never
        /// touched.
        /// </summary>
        public UniTaskVoid PlayOneShot(AudioPartition groupPartition, int id, AudioGroupType audioGroupType, Vector3 position,
            AudioSourceType sourceType, AudioSource audioSource, bool isLOD) => throw new NotSupportedException();

        /// <summary>
        /// The two PlayRepeatedly overloads differ only by placing the sound at a position or under
        /// a parent, and both throw.
        /// </summary>
        public UniTaskVoid PlayRepeatedly(AudioPartition groupPartition, int id, AudioGroupType audioGroupType, Vector3 position,
            AudioSourceType sourceType, AudioSource audioSource, CancellationTokenSource cancellationTokenSource) => throw new NotSupportedException();

        public UniTaskVoid PlayRepeatedly(AudioPartition groupPartition, int id, AudioGroupType audioGroupType, Transform parent,
            AudioSourceType sourceType, AudioSource audioSource, CancellationTokenSource cancellationTokenSource) => throw new NotSupportedException();

        public UniTaskVoid PlayOneShot(AudioPartition groupPartition, int id, AudioGroupType audioGroupType, Transform parent,
            AudioSourceType sourceType, AudioSource audioSource) => throw new NotSupportedException();

        public void CancelMusic(AudioPartition groupPartition, int id) => throw new NotSupportedException();

        public void ReleaseCancellationSource(AudioPartition groupPartition, int id) => throw new NotSupportedException();

        /// <summary>
        /// The callback never runs and the cancellation source is never used, because the call
        /// throws first.
        /// </summary>
        public UniTask ApplyParameter(string effectName, float value, float time, Action callback, CancellationTokenSource cts) =>
            throw new NotSupportedException();

        /// <summary>
        /// Volume changes fail the same way for every group type.
        /// </summary>
        public UniTask ChangeGroupVolume(AudioGroupType groupType, float value, float time, Action callback, CancellationTokenSource cts) =>
            throw new NotSupportedException();
    }
}
