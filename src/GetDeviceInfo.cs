using UnityEngine;
using UnityEngine.SceneManagement;

// what the device and scene are: phone or not, resolution, language and menu
public class GetDeviceInfo : MonoBehaviour {
	
	public bool PhoneDevice;
	public float ResolutionMultiplier = 1f;
	// two-letter language suffix for resource names, as SettingsManager.ReturnLanguageExt gives
	public string lang_ext = "EN";
	public bool MenuScene;
	
	void Awake () {
		// a screen under 7 inches across is a phone
		float inches = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
		PhoneDevice = Screen.dpi > 0 && inches < 7f;
		// relative to a 768 pixel high screen
		ResolutionMultiplier = Screen.height / 768f;
		
		switch (Application.systemLanguage) {
			case SystemLanguage.French: lang_ext = "FR"; break;
			case SystemLanguage.Spanish: lang_ext = "ES"; break;
			case SystemLanguage.Portuguese: lang_ext = "PT"; break;
			case SystemLanguage.Italian: lang_ext = "IT"; break;
			case SystemLanguage.German: lang_ext = "DE"; break;
			case SystemLanguage.Russian: lang_ext = "RU"; break;
			case SystemLanguage.Chinese: lang_ext = "CH"; break;
			default: lang_ext = "EN"; break;
		}
		
		MenuScene = SceneManager.GetActiveScene().name.Contains("Menu");
	}
}
