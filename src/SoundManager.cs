using UnityEngine;

// plays the AudioSources of its object and children
public class SoundManager : MonoBehaviour {
	
	AudioSource[] sources;
	
	void Awake () {
		sources = GetComponentsInChildren<AudioSource>();
	}
	
	// the source at that index; an index with no source plays nothing
	public void PlayByID (int id) {
		if (id >= 0 && id < sources.Length) {
			sources[id].Play();
		}
	}
	
	public void Play (string clipName) {
		foreach (AudioSource source in sources) {
			if (source.clip != null && source.clip.name == clipName) {
				source.Play();
			}
		}
	}
	
	public void Stop (string clipName) {
		foreach (AudioSource source in sources) {
			if (source.clip != null && source.clip.name == clipName) {
				source.Stop();
			}
		}
	}
	
	public void StopAll () {
		foreach (AudioSource source in sources) {
			source.Stop();
		}
	}
}
