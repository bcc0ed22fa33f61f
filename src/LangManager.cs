/*
 * Switches the interface language by storing 0 (Japanese) or 1 (English) in the static
 * LangSetting.langNumber, then asking every object tagged LangItem to reload its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangManager : MonoBehaviour
{

    private GameObject[] targetList;

    public void setLanguage()
    {
        // FindGameObjectsWithTag returns only active objects, so an item hidden now keeps its old
        // sprite until setLanguage runs again while it is shown.
        targetList = GameObject.FindGameObjectsWithTag("LangItem");
        foreach(GameObject langItem in targetList)
        {
            langItem.GetComponent<LangSetting>().setLang();
        }
    }

    public void setJpn()
    {
        Debug.Log("日本語化");
        LangSetting.langNumber = 0;
        setLanguage();
    }

    public void setEng()
    {
        Debug.Log("英語化");
        LangSetting.langNumber = 1;
        setLanguage();
    }

}
