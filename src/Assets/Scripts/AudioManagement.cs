/*
 * Plays a death sound, and on about half of calls a kill sound, each picked at random from source
 * arrays set in the inspector.
 */
using UnityEngine;

public class AudioManagement : MonoBehaviour
{
    public AudioSource[] Audios;
    public AudioSource[] DeathAudios;

    public void PlayDeathAudio()
    {
        if (DeathAudios.Length == 0)
        {
            return;
        }
        // Integer Random.Range excludes its maximum, so the index is 0 or 1.
        DeathAudios[Random.Range(0, 2)].Play();
    }
    public void PlayKillAudio()
    {
        if (Random.Range(0, 2) == 0)
        {
            if (Audios.Length == 0)
            {
                return;
            }
            Audios[Random.Range(0, 4)].Play();
        }
    }
}
