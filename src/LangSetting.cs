/*
 * Shows the Japanese or English sprite on this Image according to the shared static langNumber,
 * which starts at 0; any value other than 0 or 1 leaves the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangSetting : MonoBehaviour
{
    public static int langNumber;
    public Sprite JPN_lang;
    public Sprite ENG_lang;

    public void setLang()
    {
        switch (langNumber)
        {
            case 0:
                GetComponent<Image>().sprite = JPN_lang;
                break;
            case 1:
                GetComponent<Image>().sprite = ENG_lang;
                break;
        }
    }

}
