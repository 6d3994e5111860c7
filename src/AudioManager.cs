using UnityEngine;

/// <summary>
/// Plays the game's sounds, loaded from Resources "Sounds/".
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioManager : Singleton<AudioManager>
{
    private AudioSource source;

    public AudioClip GetClip(string name)
    {
        return Resources.Load<AudioClip>("Sounds/" + name);
    }

    public void PlaySound(string name)
    {
        if (source == null)
        {
            source = GetComponent<AudioSource>();
        }
        source.PlayOneShot(GetClip(name));
    }
}
