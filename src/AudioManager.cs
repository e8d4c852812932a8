/*
 * Plays the game's sound effects and fades the music, as a single instance kept across scene
 * loads. Short effects share one sfxSource, so starting one cuts off any effect already playing.
 * Explosion and fireworks have their own sources. Every effect or fade that gets started first
 * checks soundOn in the saved state held by SaveManager. Music fades run on unscaled time, so they
 * still progress while the time scale is 0.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioSource music,sfxSource;
    public AudioClip coinCollect,lose,buttonClick,cool,boost;
    public AudioSource explosion,fireworks;

    void Awake()
    {
        // The first instance claims the static reference and survives scene changes; any later
        // copy destroys its own GameObject, so instance keeps pointing at the first.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        FadeInMusic();
    }

    public void PlayButtonClickSound()
    {
        if (!SaveManager.Instance.state.soundOn)
        {
            return;
        }
        PlaySfx(buttonClick, 0.5f);
    }

    public void PlayCoolSound()
    {
        PlaySfx(cool, 0.5f);
    }

    public void PlayCoinCollectSound()
    {
        PlaySfx(coinCollect,0.5f);
    }

    public void PlayDieSound()
    {
        PlaySfx(lose, 1f);
        PlayExplosionSound();
    }

    public void PlaySlowMotionSound()
    {
    }

    public void PlayBoostSound()
    {
        PlaySfx(boost,1,1.4f);
    }

    public void PlayExplosionSound()
    {
        if (!SaveManager.Instance.state.soundOn)
        {
            return;
        }
        explosion.Play();
    }

    public void PlayFireworksSound()
    {
        if (!SaveManager.Instance.state.soundOn)
        {
            return;
        }
        fireworks.Play();
    }

    public void PlaySfx(AudioClip audioClip,float vol,float pitch=1)
    {
        if (!SaveManager.Instance.state.soundOn)
        {
            return;
        }
        // Stopping first lets the one source restart with a new clip, pitch and volume;
        // PlayBoostSound uses this to play at pitch 1.4.
        sfxSource.Stop();
        sfxSource.clip = audioClip;
        sfxSource.pitch = pitch;
        sfxSource.volume = vol;
        sfxSource.Play();

    }

    public void FadeInMusic()
    {
        if (SaveManager.Instance == null)  //Null if first time
        {
            return;
        }

        if (SaveManager.Instance.state.soundOn == false)
        {
            return;
        }
        StartCoroutine(FadeInMusicCo());
    }

    public void FadeOutMusic()
    {
        if (SaveManager.Instance.state.soundOn == false)
        {
            return;
        }
        StartCoroutine(FadeOutMusicCo());
    }

    IEnumerator FadeInMusicCo()
    {
        float timer = 0.0f;
        while (timer < 0.5f)
        {
            timer += Time.unscaledDeltaTime;
            // Volume rises linearly from 0 to 1 over 0.5 seconds; for example, 0.25 seconds in it
            // is 0.5.
            music.volume = timer / 0.5f;
            yield return null;
        }
    }

    IEnumerator FadeOutMusicCo()
    {
        float timer = 0.5f;
        while (timer > 0.0f)
        {
            timer -= Time.unscaledDeltaTime;
            music.volume = timer / 0.5f;
            yield return null;
        }
    }
}
