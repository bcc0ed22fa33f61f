using UnityEngine;

/// <summary>
/// Plays the tap sound of the part buttons and Reset through the AudioSource on this object.
/// </summary>
public class SoundTapScript : MonoBehaviour
{

    AudioSource audioSource;

    public void Call()
    {
        // Fetched here because Call can run before this script's own Start.
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }

        audioSource.Play();
    }
}
