using UnityEngine;

// sets the volume of the sound and music sources
public class AudioManager : MonoBehaviour {
	
	public AudioSource[] sfxSources;
	public AudioSource[] musicSources;
	
	public void SetSFXvol (float vol) {
		for (int i = 0; i < sfxSources.Length; i++) {
			sfxSources[i].volume = vol;
		}
	}
	
	public void SetMUSICvol (float vol) {
		for (int i = 0; i < musicSources.Length; i++) {
			musicSources[i].volume = vol;
		}
	}
}
