/*
 * Swaps this Image's sprite to offImage while the pointer is over it and back to onImage when the
 * pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class HobberScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    public Sprite onImage;
    public Sprite offImage;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnPointerEnter( PointerEventData eventData )
    {
        GetComponent<Image>().sprite = offImage;
    }
    
    public void OnPointerExit( PointerEventData eventData )
    {
        GetComponent<Image>().sprite = onImage;
    }

    /// <summary>
    /// Also restores onImage; Unity calls a MonoBehaviour's Reset in the editor when the component
    /// is added or reset.
    /// </summary>
    public void Reset()
    {
        GetComponent<Image>().sprite = onImage;
    }

}
