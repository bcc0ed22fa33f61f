using UnityEngine;

/// <summary>
/// Plays the effect clip it is given through the AudioSource on this object, which is tagged
/// SoundItem. SoundFlame hands it the clips of animation events.
/// </summary>
public class SoundSeScript : MonoBehaviour
{

    public void Call(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
