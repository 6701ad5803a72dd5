/*
 * Snaps target's world position, its rotation, or both to those of copyTarget, either once in
 * Awake when atStart is set or whenever Activate is called; nothing happens unless both objects
 * are assigned.
 */
using UnityEngine;

public class CopyPosition : MonoBehaviour
{
    public GameObject target;
    public GameObject copyTarget;

    public bool copyTransform;
    public bool copyRotation;

    public bool atStart;
    void Awake()
    {
        if (atStart)
        {
            Activate();
        }
    }

    public void Activate()
    {
        if (target != null && copyTarget != null)
        {
            if (copyTransform)
            {
                target.transform.position = copyTarget.transform.position;
            }
            if (copyRotation)
            {
                target.transform.rotation = copyTarget.transform.rotation;
            }
        }
    }
}
