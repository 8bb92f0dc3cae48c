/*
 * Holds the sound clips and plays each one-shot at full volume on a single AudioSource. Callers
 * reach it through the static Instance, which the first awakened copy claims and keeps across
 * scene loads.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource characterSound;
    public AudioClip shoot;
    public AudioClip explosion1;
    public AudioClip explosion2;
    public AudioClip rocket;

    private static AudioManager instance;
    public static AudioManager Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        // Later copies leave instance unchanged.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void PlayShoot()
    {
        characterSound.PlayOneShot(shoot, 1f);
    }

    public void PlayExplosion1()
    {
        characterSound.PlayOneShot(explosion1, 1f);
    }
    public void PlayExplosion2()
    {
        characterSound.PlayOneShot(explosion2, 1f);
    }
    public void PlayRocket()
    {
        characterSound.PlayOneShot(rocket, 1f);
    }

}
