/*
 * Lets UI events show, hide or flip this object; setInverse flips the object's own activeSelf flag
 * regardless of its parents.
 */
using UnityEngine;

public class SetActiveScript : MonoBehaviour
{

    public void setActive(bool isActive)
    {
        this.gameObject.SetActive(isActive);
    }


    public void setInverse()
    {
        this.gameObject.SetActive(!this.gameObject.activeSelf);
    }

}
