using UnityEngine;

// a HUD panel that tracks its object, shown above or below it
public class UITrackPanel : MonoBehaviour {
	
	public bool shown;
	public bool onTop;
	
	public void Show (bool up) {
		CancelInvoke("Hide");
		shown = true;
		onTop = up;
	}
	
	public void Hide () {
		shown = false;
	}
	
	public void HideDelay (float seconds) {
		Invoke("Hide", seconds);
	}
}
