/*
 * Persistent audio singleton. Awake keeps the first instance, picks one of two background tracks
 * at random, stops the screen from sleeping and survives scene loads. FixedUpdate keeps the
 * background music in step with the stored music setting, where 0 means on, and PlaySFX plays a
 * sound only under that same setting.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioSource BGM;
    public AudioSource BTN_TAP;
    public AudioSource DIE;
    public AudioSource STOP;
    public AudioSource STAR;
    public AudioSource MOVING_PLATE;

    public AudioClip[] tempBGM;
    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the rest of Awake still runs on a
            // duplicate.
            Destroy(gameObject);
        }
        // Range(0, 5) on ints yields 0 to 4. The evens 0, 2 and 4 pick track 0, three times in
        // five, and the odds pick track 1.
        int temp = Random.Range(0, 5);
        if (temp % 2 == 0)
        {
            BGM.clip = tempBGM[0];
        }
        else
        {
            BGM.clip = tempBGM[1];
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(gameObject);
    }

    private void FixedUpdate()
    {
        // Polling here means a change to the setting starts or stops the music within one physics
        // step, without any caller notifying this class.
        if (UserRecord.GetMusic() == 0)
        {
            if (!BGM.isPlaying)
            {
                BGM.Play();
            }
        }
        else
        {
            if (BGM.isPlaying)
            {
                BGM.Stop();
            }
        }
    }

    public void PlaySFX(AudioSource temp)
    {
        if (UserRecord.GetMusic() == 0)
        {
            temp.Play();
        }
    }
}
