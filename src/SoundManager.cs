/*
 * Plays sound effects as one-shots through one shared AudioSource, which other code reaches
 * through the static Instance. Array-backed sounds pick a random clip on each call.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is null until a SoundManager has woken, and any later one that wakes
    /// replaces it.
    /// </summary>
    private static SoundManager instance;

    public AudioSource soundSource;
    public AudioSource musicSource;

    public AudioClip DragSound;
    public AudioClip GunSound;

    public AudioClip[] grenadeSounds;
    public AudioClip[] hurtSounds;
    public AudioClip[] batSounds;
    public AudioClip[] punchSounds;
    public AudioClip[] buttonSounds;

    public static SoundManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayBaseBallBatSound()
    {
        // Random.Range with int arguments excludes its upper bound, so 4 clips give index 0 to 3;
        // an empty array gives 0 and throws.
        soundSource.PlayOneShot(batSounds[UnityEngine.Random.Range(0, batSounds.Length)]);
    }

    public void PlayDragSound()
    {
        soundSource.PlayOneShot(DragSound);
    }

    public void PlayGunSound()
    {
        soundSource.PlayOneShot(GunSound);
    }

    public void PlayGrenadeSound()
    {
        soundSource.PlayOneShot(grenadeSounds[UnityEngine.Random.Range(0, grenadeSounds.Length)]);
    }
    public void PlaySlapSound()
    {
        soundSource.PlayOneShot(punchSounds[UnityEngine.Random.Range(0, punchSounds.Length)]);
    }

    public void PlayScreamSound()
    {
        soundSource.PlayOneShot(hurtSounds[UnityEngine.Random.Range(0, hurtSounds.Length)]);
    }
    /// <summary>
    /// index must be between 0 and buttonSounds.Length - 1.
    /// </summary>
    public void PlayButtonSound(int index)
    {
        soundSource.PlayOneShot(buttonSounds[index]);
    }
}
