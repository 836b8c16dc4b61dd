/*
 * Wraps one AudioSource; each Play is a one-shot, so clips can overlap instead of replacing each
 * other.
 */
using UnityEngine;

namespace Werewolf.Farm.Services
{
    /// <summary>
    /// Plays clips through one AudioSource.
    /// </summary>
    public class SoundPlayer
    {
        private readonly AudioSource source;

        public SoundPlayer(AudioSource source)
        {
            this.source = source;
        }

        public void Play(AudioClip clip, float volume)
        {
            source.PlayOneShot(clip, volume);
        }
    }
}
