using UnityEngine;

/// <summary>
/// Plays the background music through the AudioSource on this object. CharaManager.Start calls it.
/// </summary>
public class SoundBgmScript : MonoBehaviour
{

    AudioSource audioSource;

    public void Call()
    {
        // CharaManager.Start can run before this script's own Start, so it is fetched here.
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }

        audioSource.Play();
    }
}
