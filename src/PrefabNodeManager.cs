/*
 * One group of animated parts on the prefab, either independent toggles (isOtherParts) or a
 * single-choice set, shown and hidden through each part's MovieSetting.
 */
using UnityEngine;

public class PrefabNodeManager : MonoBehaviour
{

    public MovieSetting[] movieList = new MovieSetting[3];
    public bool isOtherParts;

    public void updateParts(int buttonId)
    {
        if (isOtherParts)
        {

                // Toggle mode reads the renderer's current enabled state, so the button sprite and
                // the part stay in step only while every change goes through paired calls.
                if(!movieList[buttonId].GetComponent<SpriteRenderer>().enabled) //もし無効にされていたら、有効にする
                {
                    movieList[buttonId].setEnabled(true);
                }
                else
                {
                    movieList[buttonId].setEnabled(false);
                }
                
        }
        else
        {
            // Single-choice mode shows movie buttonId and hides the rest; resets pass buttonId 0.
            for (int i = 0; i < movieList.Length; i++)
            {
                if (i == buttonId)
                {
                    movieList[i].setEnabled(true);
                }
                else
                {
                    movieList[i].setEnabled(false);
                }
            }
        }
    }



}
