using UnityEngine;
using UnityEngine.UI;

// the in-game HUD on the Ingame_GUI object: cinematic borders, the tip box, the timer and saving
public class HudInfoCollector : MonoBehaviour {
	
	// black cinematic borders
	public GameObject[] cinemaBorders;
	
	// tip box
	public GameObject tipBox;
	public Text tipText;
	public Image tipIcon;
	
	SettingsManager setMan;
	
	void Awake () {
		setMan = GetComponent<SettingsManager>();
	}
	
	public void CinemaMode (bool on) {
		for (int i = 0; i < cinemaBorders.Length; i++) {
			cinemaBorders[i].SetActive(on);
		}
	}
	
	public void StopTimer () {
		RefCollection.gameTimer.running = false;
	}
	
	public void SaveGame () {
		setMan.Save();
	}
	
	// (text, icon or null, tip box style, gameobject containing UITrackPanel script, leave it on top)
	public void ShowTip (string text, Sprite icon, int style, GameObject target, bool up) {
		tipText.text = text;
		tipIcon.sprite = icon;
		tipIcon.enabled = icon != null;
		tipBox.SetActive(true);
		target.GetComponent<UITrackPanel>().Show(up);
	}
	
	public void HideTip () {
		tipBox.SetActive(false);
	}
}
