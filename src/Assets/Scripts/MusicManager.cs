/*
 * Plays click sounds and looping background music through three AudioSource components that Awake
 * adds. PlayMusic loads a clip from Resources by sound type, but the button and refresh types play
 * nothing. IsPlaySound gates all playback: turning it off stops every source, and turning it on
 * starts the background music.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this, so with more than one MusicManager the last one to wake is the one used.
    /// </summary>
    public static MusicManager Instance;

    private AudioSource cellSource;
    private AudioSource btnSource;
    private AudioSource bgmSourcel;

    private bool isPlaySound = true;
    public bool IsPlaySound {
        get {
            return isPlaySound;
        }
        // The setter uses the sources, so it needs Awake to have run. Setting true restarts only
        // the background music, and only if it is not already playing.
        set {
            isPlaySound = value;
            if(!isPlaySound) {
                cellSource.Stop();
                btnSource.Stop();
                bgmSourcel.Stop();
            } else {
                PlayMusic(SoundType.SoundType_bgm);
            }
        }
    }
    void Awake()
    {
        Instance = this;
        cellSource = gameObject.AddComponent<AudioSource>();
        btnSource = gameObject.AddComponent<AudioSource>();
        bgmSourcel = gameObject.AddComponent<AudioSource>();
        // Only the background source loops; the click source plays its clip once.
        bgmSourcel.loop = true;
    }
    public void PlayMusic(SoundType type)
    {
        if(!isPlaySound) {
            return;
        }
        switch (type) {
            case SoundType.SoundType_cell:
                // The click clip is loaded again on each call and restarts from the beginning if
                // it is already playing.
                AudioClip ac = Resources.Load<AudioClip>("sound/click");
                cellSource.clip = ac;
                cellSource.Play();
                break;
            case SoundType.SoundType_btn:
                break;
            case SoundType.SoundType_refresh:
                break;
            case SoundType.SoundType_bgm:
                // Checking isPlaying first stops repeated calls from restarting the background
                // track.
                if(!bgmSourcel.isPlaying) {
                    AudioClip ac4 = Resources.Load<AudioClip>("sound/bgm_1");
                    bgmSourcel.clip = ac4;
                    bgmSourcel.Play();
                }

                break;
        }

    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
