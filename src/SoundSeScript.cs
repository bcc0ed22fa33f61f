using UnityEngine;

/// <summary>
/// Plays the effect clip it is given through the AudioSource on this object, which is tagged
/// SoundItem. SoundFlame hands it the clips of animation events.
/// </summary>
public class SoundSeScript : MonoBehaviour
{

    AudioSource audioSource;

    public void Call(AudioClip clip)
    {
        // Fetched here because Call can run before this script's own Start.
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }

        audioSource.PlayOneShot(clip);
    }
}
