/*
 * Plays game audio through three AudioSources: mainAudio for effects, bgAudio for background music
 * and shieldAudio for the shield. The string overloads look up a clip by name in clips, then hand
 * it to the clip-based methods.
 */
using UnityEngine;
using System.Linq;

public class AudioController : Singleton<AudioController>
{

    public AudioClip[] clips;
    public AudioSource mainAudio;
    public AudioSource bgAudio;
    public AudioSource shieldAudio;

    public void PlaySound(string clipName)
    {
        PlaySound(GetClipByName(clipName));
    }

    public void StopSound()
    {
        mainAudio.Stop();
    }

    public void PlayOneShotSound(string clipName)
    {
        PlayOneShotSound(GetClipByName(clipName));
    }

    public void PlaySound(AudioClip clip)
    {
        mainAudio.clip = clip;
        // Play replaces whatever mainAudio was playing, unlike PlayOneShot below, which layers the
        // clip over any sound already playing.
        mainAudio.Play();
    }

    public void PlayOneShotSound(AudioClip clip)
    {
        mainAudio.PlayOneShot(clip);

    }

    public void PlayBgSound(string name)
    {
        bgAudio.clip = GetClipByName(name);
        bgAudio.Play();
    }

    public void StopBgSound()
    {
        bgAudio.Stop();
    }

    private AudioClip GetClipByName(string clipName)
    {
        // Matches names exactly and returns the first hit, or null when no clip has that name.
        return clips.FirstOrDefault(x => x.name == clipName);
    }

    public void SetVolume(float val)
    {
        bgAudio.volume = val;
        mainAudio.volume = val;
        shieldAudio.volume = val;
    }

    public float Volume()
    {
        // Reads bgAudio alone, because SetVolume gives all three sources the same value.
        return bgAudio.volume;
    }

    public void PlayShieldSound(AudioClip shieldClip)
    {
        shieldAudio.clip = shieldClip;
        shieldAudio.Play();
    }

    public void StopShieldSound()
    {
        shieldAudio.Stop();
    }
}
