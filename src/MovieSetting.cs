/*
 * Controls one animated part of the character prefab. Showing or hiding it toggles only its
 * SpriteRenderer, so the Animator keeps running while the part is hidden, and setSpeed sets that
 * Animator's playback speed.
 */
using UnityEngine;

public class MovieSetting : MonoBehaviour
{

    Animator anim;
    SpriteRenderer spriteRenderer;
    public bool defaultOnParts;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void setEnabled(bool isEnabled)
    {

        // The renderer is fetched here when needed because setEnabled can be called before Start,
        // for instance on a freshly instantiated prefab.
        if (spriteRenderer == null)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        spriteRenderer.enabled = isEnabled;

    }

    public void setSpeed(float speed)
    {
        GetComponent<Animator>().speed = speed;
    }
}
