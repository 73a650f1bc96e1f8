/*
 * Plays sound effects and cutscene audio on two separate sources, and on Awake makes itself
 * State.AudioController so other scripts can reach it. Each effect replaces the clip on the effect
 * source, so a new effect cuts off the one before.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    [SerializeField] private AudioSource source_sfx;
    [SerializeField] private AudioSource source_cutscene;

    [Header("Clips")]
    public AudioClip[] clip_explosion_small;
    public AudioClip[] clip_explosion_medium;
    public AudioClip clip_bomb_beep;
    public AudioClip clip_player_hit;
    public AudioClip clip_launch_sequence;
    public AudioClip clip_launch_sequence_crash_glass;
    public AudioClip clip_purchase_upgrade;
    public AudioClip clip_purchase_upgrade_max;
    public AudioClip clip_notice;

    void Awake()
    {
        State.AudioController = this;
    }

    public void PlaySfx(AudioClip clip, bool randomPitch = true)
    {
        // Random pitch lies between 0.9 and 1.1, so effects vary by about a tenth either way.
        PlaySfxManualPitch(clip, randomPitch ? Random.Range(0.9f, 1.1f) : 1f);
    }

    public void PlaySfxManualPitch(AudioClip clip, float pitch)
    {
        source_sfx.clip = clip;
        source_sfx.pitch = pitch;
        source_sfx.Play();
    }

    public void PlayCutscene(AudioClip clip)
    {
        source_cutscene.clip = clip;
        source_cutscene.Play();
    }
}
