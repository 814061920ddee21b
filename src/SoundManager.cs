/*
 * Plays named UI and game sounds through a single instance kept across scene loads. Other scripts
 * reach it through the static instance field. PlaySound maps a name to a clip and plays it on AS1,
 * or on AS2 while the last clip started on AS1 is still running. SoundTimer clears that busy flag
 * after the clip's length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;
    public static SoundManager Instance
    {
        get { return instance; }
    }

    public AudioSource AS1;
    public AudioSource AS2;
    public AudioClip poop;
    public AudioClip woosh;
    public AudioClip toggle;
    public AudioClip option;
    public AudioClip shake;
    public AudioClip dice;
    public AudioClip pop;
    public AudioClip back;
    public AudioClip bonus;
    public AudioClip figure;
    public AudioClip shine;
    public AudioClip play;
    public AudioClip click;
    public AudioClip end;
    public AudioClip win;
    public AudioClip yatzy;
    public AudioClip bip;

    /// <summary>
    /// True while a clip started on AS1 is running; only set when AS1 is used, and cleared by
    /// SoundTimer.
    /// </summary>
    bool firstSourceIsUsed;

    void Awake()
    {
        // Any later copy destroys its whole GameObject, so the first instance stays the only one.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
    }

    public void PlaySound(string sound, float volume = 1f)
    {
        // With sound off, no source is touched.
        if (!StaticData.hasSound) { return; }

        AudioSource playAudioSource = AS1;
        // Example: with three calls in quick succession, the first goes to AS1 and starts the
        // timer, and the second and third both go to AS2, so the third cuts off the second.
        if (firstSourceIsUsed) { playAudioSource = AS2; }

        // A name not listed leaves the source's current clip in place and plays it again.
        if (sound == "open")
        {
            playAudioSource.clip = woosh;
        }
        else if (sound == "close")
        {
            playAudioSource.clip = poop;
        }
        else if (sound == "toggle")
        {
            playAudioSource.clip = toggle;
        }
        else if (sound == "option")
        {
            playAudioSource.clip = option;
        }
        else if (sound == "shake")
        {
            playAudioSource.clip = shake;
        }
        else if (sound == "dice")
        {
            playAudioSource.clip = dice;
        }
        else if (sound == "pop")
        {
            playAudioSource.clip = pop;
        }
        else if (sound == "back")
        {
            playAudioSource.clip = back;
        }
        else if (sound == "bonus")
        {
            playAudioSource.clip = bonus;
        }
        else if (sound == "figure")
        {
            playAudioSource.clip = figure;
        }
        else if (sound == "shine")
        {
            playAudioSource.clip = shine;
        }
        else if (sound == "play")
        {
            playAudioSource.clip = play;
        }
        else if (sound == "click")
        {
            playAudioSource.clip = click;
        }
        else if (sound == "yatzy")
        {
            playAudioSource.clip = yatzy;
        }
        else if (sound == "win")
        {
            playAudioSource.clip = win;
        }
        else if (sound == "end")
        {
            playAudioSource.clip = end;
        }
        else if (sound == "bip")
        {
            playAudioSource.clip = bip;
        }

        playAudioSource.volume = volume;
        playAudioSource.Play();

        // The timer starts only for AS1, using the length of the clip just set.
        if (!firstSourceIsUsed)
        {
            firstSourceIsUsed = true;
            StartCoroutine(SoundTimer(playAudioSource.clip.length));
        }
    }
    IEnumerator SoundTimer(float time)
    {
        yield return new WaitForSeconds(time);
        firstSourceIsUsed = false;
    }

}
