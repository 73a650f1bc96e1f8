/*
 * Plays the round music clip on this object's AudioSource, replacing any clip it held.
 */
using UnityEngine;

public class script_musicControl : MonoBehaviour
{
    [SerializeField] private AudioClip roundMusic;

    public void PlayRoundMusic()
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = roundMusic;
        source.Play();
    }
}
