/*
 * In Awake, either activates Object (or this object when none is set), or, when disableObject is
 * set, hides Object after half a second and shows it again EnableAfterDelay seconds later if that
 * value is positive.
 */
using UnityEngine;

public class EnableOnAwake : MonoBehaviour {
    public GameObject Object;
    public bool disableObject;

    public float EnableAfterDelay;
    void Awake()
    {
        if (!disableObject)
        {
            if (Object != null)
            {
                Object.SetActive(true);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            Invoke("Disable", 0.5f);
        }
    }

    void Disable()
    {
        if(Object != null)
        {
            Object.SetActive(false);
        }
        if(EnableAfterDelay > 0)
        {
            Invoke("Enable", EnableAfterDelay);
        }
    }

    void Enable()
    {
        if (Object != null)
        {
            Object.SetActive(true);
        }
    }
}
