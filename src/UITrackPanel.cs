using UnityEngine;

// a HUD panel that tracks its object, shown above or below it
public class UITrackPanel : MonoBehaviour {
	
	public bool shown;
	public bool onTop;
	bool showing;
	
	// shows on the next LateUpdate, so the previous panel's Hide that follows a new tip does not undo
	// it when both are this panel
	public void Show (bool up) {
		CancelInvoke("Hide");
		onTop = up;
		showing = true;
	}
	
	public void Hide () {
		shown = false;
	}
	
	public void HideDelay (float seconds) {
		Invoke("Hide", seconds);
	}
	
	void LateUpdate () {
		if (showing) {
			shown = true;
			showing = false;
		}
	}
}
