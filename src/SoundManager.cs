/*
 * Plays all music and effects through one AudioSource. Music is set as the looping clip, while
 * effects use PlayOneShot, which layers over the music without replacing it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    public static SoundManager soundInstance;
    public AudioSource source;

    public AudioClip menuMusic;
    public AudioClip gameMusic;
    public AudioClip failMusic;
    public AudioClip clicMenuMusic;
    public AudioClip goalMusic;
    public AudioClip playerTap;
    public AudioClip initMatch;

    public void PlayMenuMusic() 
    {
        source.Stop();
        source.loop = true;
        source.volume = 0.7f;
        source.clip = menuMusic;
        source.Play();
    }

    public void PlayGameMusic()
    {
        source.Stop();
        source.loop = true;
        source.volume = 0.8f;
        source.clip = gameMusic;
        source.Play();
        // The match-start effect plays over the game music that has just started.
        source.PlayOneShot(initMatch);
    }

    public void PlayFail() 
    {
        source.PlayOneShot(failMusic);
    }

    public void PlayClick() 
    {
        source.PlayOneShot(clicMenuMusic);
    }

    public void PlayGoal() 
    {
        source.PlayOneShot(goalMusic);
    }
    public void PlayTapBall() 
    {
        source.PlayOneShot(playerTap);
    }

    public void MusicaMute(bool _muted)
    {
        // Muting the shared source silences the effects as well as the music.
        source.mute = _muted;
    }
}
