/*
 * Marks a UI button on or off by swapping its Image sprite between a color and a gray version, and
 * keeps the isActive flag in step with the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSetting : MonoBehaviour
{

    [System.NonSerialized]public bool isActive;
    public Sprite colorParts;
    public Sprite grayParts;


    public void setColorParts()
    {
        isActive = true;
        GetComponent<Image>().sprite = colorParts;
    }


    public void setGrayParts()
    {
        isActive = false;
        GetComponent<Image>().sprite = grayParts;
    }

    public bool isActiveButton()
    {
        return isActive;
    }
}
