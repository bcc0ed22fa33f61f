using UnityEngine;

/// <summary>
/// Plays the background music through the AudioSource on this object. CharaManager.Start calls it.
/// </summary>
public class SoundBgmScript : MonoBehaviour
{

    public void Call()
    {
        GetComponent<AudioSource>().Play();
    }
}
