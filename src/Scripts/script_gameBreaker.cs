/*
 * Timed sequence: ten seconds after the object starts updating, it plays the song once, and five
 * seconds after that it replaces the text with a fixed message; the playing flag keeps Play from
 * being called again each frame.
 */
using UnityEngine.UI;
using UnityEngine;

public class script_gameBreaker : MonoBehaviour
{
    public AudioSource song;
    public Text text;
    private bool playing;
    private bool beginWaiting;

    private float timeBefore = 10f;
    private float timeBeforeText = 5f;

    void Update()
    {
        timeBefore -= Time.deltaTime;

        if (timeBefore <= 0)
        {
            if (!playing)
            {
                Debug.Log("Playing Song");
                song.Play();
                playing = true;
                beginWaiting = true;
            }
        }

        if (beginWaiting)
        {
            timeBeforeText -= Time.deltaTime;
        }

        if (timeBeforeText <= 0)
        {
            text.text = "GET COPSED";
        }
    }
}
