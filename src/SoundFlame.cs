/*
 * Plays sound-effect clips by index through the SoundSeScript on the object tagged SoundItem, and
 * stays silent while the finale's static finishing flag is set.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class SoundFlame : MonoBehaviour
{

    public AudioClip[] soundSe1 = new AudioClip[3];
    SoundSeScript soundSeScript;

    void Start()
    {
        soundSeScript = GameObject.FindGameObjectWithTag("SoundItem").GetComponent<SoundSeScript>();
    }

    private void runSoundMethod(int no){
        if(NumberOfNowScript.IsFinishingNow()){Debug.Log("フィニッシュ中だから鳴らさない"); return;}

        Debug.Log("SE鳴らす: " + no);
        soundSeScript.Call(soundSe1[no]);

    }

    
}
