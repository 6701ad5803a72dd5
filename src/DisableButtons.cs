/*
 * Passes the same value s to Lock on every listed ButtonControl.
 */
using UnityEngine;

public class DisableButtons : MonoBehaviour {
    public ButtonControl[] buttons;

    public void DoIt(int s)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].Lock(s);
        }
    }

}
