/*
 * Persistent singleton that plays the clips in order, wrapping back to the first after the last.
 * It schedules the next PlayMusic call one second after each clip's length instead of looping the
 * AudioSource. Only one scheduling coroutine is kept at a time, and PlayMusic does nothing while
 * StaticData.hasMusic is false.
 */
using System.Collections;
using UnityEngine;

public class MusicManager : MonoBehaviour {
    public static MusicManager instance = null;

    public AudioClip[] clips;

    [HideInInspector]
    public AudioSource AS;

    int currentClip;
    Coroutine co;
    float volume = 0.5f;

    public static MusicManager Instance {
        get {
            return instance;
        }
    }

    void Awake () {
        if(instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }

        instance = this;

        AS = GetComponent<AudioSource>();
        AS.loop = false;
        AS.volume = volume;

        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start () {
        PlayMusic();
    }

    public void PlayMusic () {
        if(!StaticData.hasMusic) {
            return;
        }

        if(co != null) {
            // Stopping the pending schedule keeps a direct PlayMusic call from leaving two timers
            // running, which would skip tracks.
            StopCoroutine(co);
        }

        AS.clip = clips[currentClip];
        AS.Play();
        // With 3 clips, the index runs 0, 1, 2, 0.
        currentClip++;
        if(currentClip == clips.Length) {
            currentClip = 0;
        }
        co = StartCoroutine(PlayNextSong(AS.clip.length + 1f));
    }

    IEnumerator PlayNextSong (float delay) {
        yield return new WaitForSeconds(delay);

        PlayMusic();
    }

    public void StopMusic () {
        AS.Stop();
        if(co != null) {
            StopCoroutine(co);
        }
    }
}
