/*
 * Maps keyboard keys to the same actions as on-screen buttons by invoking their onClick events in
 * Update, and gives the speed keys held-key auto-repeat.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class KeyConfig : MonoBehaviour
{

    public CharaManager charaManager;
    public SpeedSliderScript speedSliderScript;

    public Button openedMenuButton;
    public Button closedMenuButton;
    public Button configWindowButton;
    public Button configCloseButton;
    public Button resetButton;
    public Button finishButton;
    public Button uiInvisibleButton;
    public Button uiVisibleButton;

    /// <summary>
    /// timeLimit and timeCount drive the auto-repeat: one step on the first frame the key is held,
    /// the next after 40 frames, then one every 20 frames. Because it counts frames, the repeat
    /// speed follows the frame rate.
    /// </summary>
    int timeLimit = 40;
    int timeCount = 0;

    bool firstInFlag = true;

    public Button debugSepButton;


    void Start()
    {



    }

    // Update is called once per frame
    void Update()
    {


        if (Input.GetKey(KeyCode.W))  //速度UP
        {

            // Example: holding W steps at frames 1, 41, 61, 81 and so on, counting from the first
            // held frame, since the count resets to 0 at the limit and the limit drops to 20 once.
            if(timeCount == 0)
            {
                speedSliderScript.setSpeedUp();
            }

            timeCount++;
            if(timeCount == timeLimit)
            {
                timeCount = 0;
                if (firstInFlag)
                {
                    timeLimit = 20;
                    firstInFlag = false;
                }
            }
        }
        // Releasing the key restores the 40-frame first delay; W and S share the same counter and
        // flags.
        if (Input.GetKeyUp(KeyCode.W))
        {
            timeLimit = 40;
            timeCount = 0;
            firstInFlag = true;
        }

        if (Input.GetKey(KeyCode.S))  //速度DOWN
        {

            if (timeCount == 0)
            {
                speedSliderScript.setSpeedDown();
            }

            timeCount++;
            if (timeCount == timeLimit)
            {
                timeCount = 0;
                if (firstInFlag)
                {
                    timeLimit = 20;
                    firstInFlag = false;
                }
            }
        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            timeLimit = 40;
            timeCount = 0;
            firstInFlag = true;
        }






        if (Input.GetKeyDown(KeyCode.F))
        {
            finishButton.onClick.Invoke();
        }





        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space presses whichever menu button is currently active, so one key both opens and
            // closes the menu, and it also closes the config window.
            if (openedMenuButton.isActiveAndEnabled)
            {
                openedMenuButton.onClick.Invoke();
            }
            else
            {
                closedMenuButton.onClick.Invoke();
            }
            configCloseButton.onClick.Invoke();
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            configWindowButton.onClick.Invoke();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            resetButton.onClick.Invoke();
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Q works the same way for hiding and showing the UI.
            if (uiInvisibleButton.isActiveAndEnabled)
            {
                uiInvisibleButton.onClick.Invoke();
            }
            else
            {
                uiVisibleButton.onClick.Invoke();
            }

        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            debugSepButton.onClick.Invoke();
        }


    }
}
