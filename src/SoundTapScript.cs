using UnityEngine;

/// <summary>
/// Plays the tap sound of the part buttons and Reset through the AudioSource on this object.
/// </summary>
public class SoundTapScript : MonoBehaviour
{

    public void Call()
    {
        GetComponent<AudioSource>().Play();
    }
}
