/*
 * Maps the current character index, plus for some characters the on/off state of certain part
 * buttons, to an index into CharaManager's finishVideoPlayerList; characters with no finale get
 * 999. The panels array is kept in a static field so checkActive can read it, which means
 * getFinishMovieNumber must run before any checkActive call.
 */
using UnityEngine;

public class CustomFinish : MonoBehaviour
{

    static GiveIdManager[] giveIdManagerList;

    public static int getFinishMovieNumber(GiveIdManager[] giveIdManager)
    {

        giveIdManagerList = giveIdManager;
        int nowNumber = NumberOfNowScript.GetNumber();

        switch (nowNumber)
        {

            case 0:


                return 0;

            case 2:

                // Part (0,0) on gives 2 and off gives 1; index 4 below reverses the sense, giving
                // 3 when on and 4 when off.
                if (checkActive(0, 0))
                {
                    return 2;
                }
                else
                {
                    return 1;
                }


            case 4:


                if (!checkActive(0, 0))
                {
                    return 4;
                }
                else
                {
                    return 3;
                }



            case 5:
                return 5;

            case 6:
                // Two parts pick one of four movies: (3,0) on with (5,0) off gives 9, both on
                // gives 7, both off gives 8, and (3,0) off with (5,0) on gives 6. Index 12 below
                // follows the same pattern with 13, 11, 12 and 10.
                if (checkActive(3, 0) && !checkActive(5, 0))
                {
                    return 9;
                }
                else if (checkActive(3, 0))
                {
                    return 7;
                }
                else if (!checkActive(5, 0))
                {
                    return 8;
                }
                else
                {
                    return 6;
                }



            case 12:


                if (checkActive(3, 0) && !checkActive(5, 0))
                {
                    return 13;
                }
                else if (checkActive(3, 0))
                {
                    return 11;
                }
                else if (!checkActive(5, 0))
                {
                    return 12;
                }
                else
                {
                    return 10;
                }

            case 8:
                return 14;

            case 9:


                // Part (3,0) off gives 15 and on gives 16.
                if (!checkActive(3, 0))
                {
                    return 15;
                }
                else
                {
                    return 16;
                }

            case 11:
                return 17;



            default:
                Debug.Log("finishのないキャラ");
                return 999;

        }



    }



    /// <summary>
    /// Reads whether button partsNumber of node nodeNumber on the current character's panel is
    /// showing its color sprite.
    /// </summary>
    static bool checkActive(int nodeNumber, int partsNumber)
    {

        Debug.Log("(DebugFinish) nodeNumber:" + nodeNumber + ", partsNumber:" + partsNumber);
        return giveIdManagerList[NumberOfNowScript.GetNumber()].giveIdNodeManager[nodeNumber].giveIdPartsManager[partsNumber].GetComponent<ButtonSetting>().isActive;

    }


}
