/*
 * Forwards a click on this part button to CharaManager.changeParts with the node and part index
 * assigned by GiveIdManager.giveId through setPartsId; the listener is attached in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiveIdPartsManager : MonoBehaviour
{

    private CharaManager charaManager;
    public int partsManagerId;
    public int partsId;
    private Button testBtn;
    private bool isOther;
    public bool defaultOnParts;


    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(ButtonListener);
    }

    

    public void setPartsId(int partsManagerId, int partsId, CharaManager charaManager)
    {
        this.partsManagerId = partsManagerId;
        this.partsId = partsId;
        this.charaManager = charaManager;
    }

    private void ButtonListener()
    {
        charaManager.changeParts(partsManagerId, partsId);
    }



}
