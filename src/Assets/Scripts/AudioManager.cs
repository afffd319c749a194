/*
 * Central sound and haptics helper reached through the static instance. Each sound call spawns a
 * prefab copy, plays one clip from gamePlaySounds on it and destroys the copy after three seconds.
 * Values stored in PlayerPrefs can mute sounds or vibration.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public GameObject prefab;

    public AudioClip backgroundMusic;

    public AudioClip[] gamePlaySounds;

    AudioSource audioSource;

    float pitch=1;
    float pitch2 = 1;
    float pitch3 = 1;

    void Awake()
    {
        instance = this;

    }

    void Start()
    {
        audioSource = Camera.main.GetComponent<AudioSource>();
    }

    //Soundları bizim namimize çalmaya yarayan design patternı kullanılmıştır.
    public void Sound_gamePlay(int soundNumber)
    {
        // A stored value of 1 under soundeffect mutes sounds; an unset key reads as 0, so sound
        // plays by default.
        if (PlayerPrefs.GetInt("soundeffect") != 1)
        {
            GameObject Asg = Instantiate(prefab);

            Asg.GetComponent<AudioSource>().clip = gamePlaySounds[soundNumber];

            Asg.GetComponent<AudioSource>().Play();

            // Clips longer than three seconds are cut off when the copy is destroyed.
            Destroy(Asg, 3);
        }

    }
    public void Sound_gamePlay(int soundNumber,bool Ispitch)
    {
        if (PlayerPrefs.GetInt("soundeffect") != 1)
        {
            GameObject Asg = Instantiate(prefab);

            Asg.GetComponent<AudioSource>().clip = gamePlaySounds[soundNumber];

            Asg.GetComponent<AudioSource>().Play();

            // pitch grows by 0.05 on every call and nothing in this class lowers it: the first
            // call plays at 1.05, the third at 1.15.
            Asg.GetComponent<AudioSource>().pitch = pitch+=0.05f;

            Destroy(Asg, 3);
        }

    }
    public void Sound_gamePlayPowerUp(int soundNumber)
    {
        if (PlayerPrefs.GetInt("soundeffect") != 1)
        {
            GameObject Asg = Instantiate(prefab);

            Asg.GetComponent<AudioSource>().clip = gamePlaySounds[soundNumber];

            Asg.GetComponent<AudioSource>().Play();

            // This is a counter separate from the plain pitched call, stepping 0.09 per call, so
            // power-up sounds climb faster.
            Asg.GetComponent<AudioSource>().pitch = pitch2 += 0.09f;

            Destroy(Asg, 3);
        }

    }
    public void Sound_gamePlayGem(int soundNumber)
    {
        if (PlayerPrefs.GetInt("soundeffect") != 1)
        {
            GameObject Asg = Instantiate(prefab);

            Asg.GetComponent<AudioSource>().clip = gamePlaySounds[soundNumber];

            Asg.GetComponent<AudioSource>().Play();

            Asg.GetComponent<AudioSource>().pitch = pitch3 += 0.05f;
            Destroy(Asg, 3);
        }
    }

    public void Vibrate()
    {
        // Same muting rule as sounds, keyed by vibrate; the three overloads differ only in which
        // haptic API they call.
        if (PlayerPrefs.GetInt("vibrate") != 1)
        {
            Handheld.Vibrate();
        }
    }

    public void Vibrate(UIFeedbackType type)
    {
        if (PlayerPrefs.GetInt("vibrate") != 1)
            HapticFeedback.Generate(type);
    }

    public void Vibrate(HapticTypes type)
    {
        if (PlayerPrefs.GetInt("vibrate") != 1)
        {
            MMVibrationManager.Haptic(type, false);
        }
    }


}
