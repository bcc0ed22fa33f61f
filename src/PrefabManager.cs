/*
 * Prefab-side counterpart of GiveIdManager. It holds the character prefab's part groups as
 * PrefabNodeManagers and applies part changes and resets to their MovieSetting renderers, using
 * the same node and part indexes as the buttons.
 */
using UnityEngine;

public class PrefabManager : MonoBehaviour
{

    public PrefabNodeManager[] prefabNodeManager = new PrefabNodeManager[3];

    public void changeParts(int partsGroupId, int partsId)
    {
        prefabNodeManager[partsGroupId].updateParts(partsId);
    }

    public void resetParts()
    {
        for(int x = 0; x < prefabNodeManager.Length; x++)
        {
            // Independent-toggle groups return to each part's defaultOnParts setting, and
            // single-choice groups show part 0 alone, mirroring GiveIdManager.resetParts.
            if (prefabNodeManager[x].isOtherParts)
            {
                for (int y = 0; y < prefabNodeManager[x].movieList.Length; y++)
                {
                    if (prefabNodeManager[x].movieList[y].defaultOnParts)
                    {
                        prefabNodeManager[x].movieList[y].GetComponent<MovieSetting>().setEnabled(true);
                    }
                    else
                    {
                        prefabNodeManager[x].movieList[y].GetComponent<MovieSetting>().setEnabled(false);
                    }

                }

            }
            else
            {
                prefabNodeManager[x].updateParts(0);
            }

        }
    }

}
