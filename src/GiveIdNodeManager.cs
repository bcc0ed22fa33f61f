/*
 * One node of a part panel. Its buttons act either as independent toggles (isOtherParts) or as a
 * single-choice group, and changePartsButton updates their sprites by that rule.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiveIdNodeManager : MonoBehaviour
{

    public GiveIdPartsManager[] giveIdPartsManager = new GiveIdPartsManager[3];
    public bool isOtherParts;

    public void setActive(bool isActive){
        this.gameObject.SetActive(isActive);
    }

    public void giveId(int partsManagerId, CharaManager charaManager)
    {
        for(int y = 0; y < giveIdPartsManager.Length; y++)
        {
            giveIdPartsManager[y].setPartsId(partsManagerId, y, charaManager);
        }
    }

    public void changePartsButton(int partsId)
    {
        // Toggle mode flips only the pressed button, reading its isActive flag to decide which
        // way.
        if (isOtherParts)
        {
            
                if(!giveIdPartsManager[partsId].GetComponent<ButtonSetting>().isActive){
                    giveIdPartsManager[partsId].GetComponent<ButtonSetting>().setColorParts();
                }
                else
                {
                    giveIdPartsManager[partsId].GetComponent<ButtonSetting>().setGrayParts();
                }
            
        }
        else
        {
            // Single-choice mode colors the pressed button and grays all others; for example,
            // partsId 1 of three gives gray, color, gray. A partsId outside the list grays every
            // button.
            for(int i = 0; i < giveIdPartsManager.Length; i++)
            {
                if (i == partsId)
                {
                    giveIdPartsManager[i].GetComponent<ButtonSetting>().setColorParts();
                }
                else
                {
                    giveIdPartsManager[i].GetComponent<ButtonSetting>().setGrayParts();
                }
            }
        }
    }

}
