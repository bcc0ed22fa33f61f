/*
 * Opens a fixed credits web page in the system browser through Application.OpenURL.
 */
using UnityEngine;

public class OpenUrlScript : MonoBehaviour
{

    public void OpenUrl()
    {
        Application.OpenURL("https://credits.example/gamecredit02/");
    }

}
