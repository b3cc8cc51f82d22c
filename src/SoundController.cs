/*
 * Plays sound through the AudioSource on this object, fetched once in Awake, so an AudioSource
 * must be present before Awake runs. IngameMusicPlay makes music the source's clip and plays it,
 * and StopMusicCheck stops it. Every other method fires its own clip with PlayOneShot, which
 * leaves the source's clip and any playing music untouched.
 */
using UnityEngine;

/// <summary>
/// Plays the in-level music and the game's sound effects through the AudioSource on this object.
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioClip music;
    public AudioClip buttonSound;
    public AudioClip punchHitSound;
    public AudioClip gameOverSound;
    public AudioClip levelCompleteSound;
    public AudioClip rampageObjectiveSound;
    public AudioClip checkPointObjSound;
    public AudioClip typeWriterSound;

    AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void IngameMusicPlay()
    {
        audioSource.clip = music;
        audioSource.Play();
    }

    public void StopMusicCheck()
    {
        audioSource.Stop();
    }

    public void ButtonSoundPlay()
    {
        audioSource.PlayOneShot(buttonSound);
    }

    public void PunchHitSound()
    {
        audioSource.PlayOneShot(punchHitSound);
    }

    public void GameOverSound()
    {
        audioSource.PlayOneShot(gameOverSound);
    }

    public void LevelCompleteSound()
    {
        audioSource.PlayOneShot(levelCompleteSound);
    }

    public void RampageObjectiveSound()
    {
        audioSource.PlayOneShot(rampageObjectiveSound);
    }

    public void CheckPointObjSound()
    {
        audioSource.PlayOneShot(checkPointObjSound);
    }

    public void TypeWriterSound()
    {
        audioSource.PlayOneShot(typeWriterSound);
    }
}
