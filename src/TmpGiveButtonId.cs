using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets an extra button change one part of the current character through CharaManager, either
/// toggling it or forcing it on or off. It can also be limited to act only when this button's own
/// ButtonSetting is in a given state.
/// </summary>
public class TmpGiveButtonId : MonoBehaviour
{

    CharaManager charaManager;
    public int partsManagerId;
    public int partsId;
    public bool forceOn, forceOff, doOnlyOn, doOnlyOff;



    void Start()
    {
        charaManager = GameObject.FindGameObjectWithTag("CharaManager").GetComponent<CharaManager>();
    }



    public void ChangeParts()
    {
        // doOnlyOn runs the action only while this button's isActive is true, and doOnlyOff only
        // while it is false. forceOn takes priority over forceOff; with neither set, the part is
        // toggled with a click sound.
        bool doIt = true;  //ONまたはOFFが特定の場合のみ実行する
        if (doOnlyOn && !GetComponent<ButtonSetting>().isActive){Debug.Log("doOnlyOnだがOFFするので実行しない"); doIt = false;}
        if (doOnlyOff && GetComponent<ButtonSetting>().isActive){Debug.Log("doOnlyOffだがONするので実行しない"); doIt = false;}
        if (doIt)
        {
            Debug.Log("TmpGiveButtonId");
            if (forceOn)
            {
                charaManager.changePartsForceOn(partsManagerId, partsId);
            }
            else if (forceOff)
            {
                charaManager.changePartsForceOff(partsManagerId, partsId);
            }
            else
            {
                charaManager.changeParts(partsManagerId, partsId);
            }
        }

    }

}
