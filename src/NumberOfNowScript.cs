/*
 * Holds app-wide state in static fields, which keep their values across scene loads: the current
 * character index, whether a finale is playing, and whether this is the first load. CharaManager,
 * CustomFinish, FadeIn, FirstAction and SoundFlame read and write it through these accessors.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberOfNowScript : MonoBehaviour
{

    public static int NUMBER_OF_NOW = 0;
    public static bool FINISHING_NOW = false;
    public static bool IS_FIRST = true;

    public static int GetNumber()
    {
        return NUMBER_OF_NOW;
    }

    public static void SetNumber(int number)
    {
        NUMBER_OF_NOW = number;
    }


    public static bool IsFinishingNow()
    {
        return FINISHING_NOW;
    }

    public static void SetIsFinishingNow(bool isFinishing)
    {
        FINISHING_NOW = isFinishing;
    }


    public static bool GetIsFirst()
    {
        return IS_FIRST;
    }

    public static void SetIsFirst(bool isFirst)
    {
        IS_FIRST = isFirst;
    }


}
