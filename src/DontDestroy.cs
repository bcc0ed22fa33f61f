/*
 * Keeps the first object carrying this component alive across scene loads and destroys any later
 * copy, such as one a scene reload recreates.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{

    static bool created = false;
    void Start()
    {
        if(!created){
           DontDestroyOnLoad(this.gameObject);
           created = true;
        }
        else{
            Destroy(this.gameObject);
        }

    }
}
