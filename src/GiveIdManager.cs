/*
 * Holds one character's button panel as a list of nodes, each a GiveIdNodeManager with its part
 * buttons. giveId tells every button its node and part index and which CharaManager to call, and
 * resetParts returns every button's sprite to its starting state.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiveIdManager : MonoBehaviour
{

    public GiveIdNodeManager[] giveIdNodeManager = new GiveIdNodeManager[3];
    public CharaManager charaManager;

    //各ノードにIdを与えるスクリプト
    public void giveId()
    {
        for (int x = 0; x < giveIdNodeManager.Length; x++)
        {
            giveIdNodeManager[x].giveId(x, charaManager);
        }
    }

    //Giverの子ブロックをリセットする
    public void resetParts()
    {
        // Nodes flagged isOtherParts are independent toggles and return to their defaultOnParts
        // setting; the rest are single-choice groups and return to part 0 alone. This matches
        // PrefabManager.resetParts on the prefab side.
        for (int x = 0; x < giveIdNodeManager.Length; x++)
        {
            if (giveIdNodeManager[x].isOtherParts)
            {
                //他がOFFボタン
                for (int y = 0; y < giveIdNodeManager[x].giveIdPartsManager.Length; y++)
                {
                    if (giveIdNodeManager[x].giveIdPartsManager[y].defaultOnParts)//上参
                    {
                        giveIdNodeManager[x].giveIdPartsManager[y].GetComponent<ButtonSetting>().setColorParts();

                    }
                    else
                    {
                        giveIdNodeManager[x].giveIdPartsManager[y].GetComponent<ButtonSetting>().setGrayParts();

                    }

                }

            }
            else
            {
                //他は一つだけ同時に押せない
                giveIdNodeManager[x].changePartsButton(0);
            }

        }
    }



    public void setActive(bool isActive)
    {
        this.gameObject.SetActive(isActive);
    }

}
