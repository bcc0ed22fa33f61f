/*
 * Turns the slider value into an animation speed of 0.7 + value / 11 * 1.1 and applies it to every
 * MovieSetting on objects tagged PartsItem; the step methods only move the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedSliderScript : MonoBehaviour
{


    float speedNow = 1f;
    GameObject[] target;
    Slider speedSlider;


    // Start is called before the first frame update
    void Start()
    {
        speedSlider = GetComponent<Slider>();
        speedNow = (float)(0.7 + speedSlider.value / 11 * 1.1);

    }

    public void ResetDependency()
    {
        // Looked up on every setSpeed call because the prefab, and with it its parts, is replaced
        // when the character changes.
        target = GameObject.FindGameObjectsWithTag("PartsItem");
    }

    public void setSpeed()
    {
        ResetDependency();

        Debug.Log("spd: " + (float)(0.7 + speedSlider.value / 11 * 1.1));


        for (int i = 0; i < target.Length; i++)
        {
            target[i].GetComponent<MovieSetting>().setSpeed((float)(0.7 + speedSlider.value / 11 * 1.1));
        }
    }

    public void setSpeedUp(){
        speedSlider.value += 1;
    }
    public void setSpeedDown(){
        speedSlider.value -= 1;
    }
    public void setSpeedMax(){
        speedSlider.value = 30;
    }
    public void setSpeedZero(){
        // Value 3 gives 0.7 + 3 / 11 * 1.1 = 1.0, normal speed; value 9 below gives 1.6 and 30
        // gives 3.7. Slider keeps any value within its own minimum and maximum.
        speedSlider.value = 3;
    }
    public void setSpeedDef(){
        speedSlider.value = 9;
    }

}
