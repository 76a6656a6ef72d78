// Stand-in for DigitalRuby's SoundManager: plays a one-shot clip on the given source.
using UnityEngine;

namespace DigitalRuby.SoundManagerNamespace
{
    public static class SoundManager
    {
        public static void PlayOneShotMusic(AudioSource source, AudioClip clip)
        {
            source.PlayOneShot(clip);
        }
    }
}
