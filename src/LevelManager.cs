using UnityEngine;
using UnityEngine.SceneManagement;

// the game's levels: a level's number is its place in levels, from 1
public class LevelManager : MonoBehaviour {
	
	// scene name of each level
	public string[] levels;
	// episode of each level
	public int[] episodes;
	
	public int currentLevel;
	
	void Awake () {
		currentLevel = GetStringID(SceneManager.GetActiveScene().name);
	}
	
	// the level's number, or -1 for a scene that is no level
	public int GetStringID (string sceneName) {
		for (int i = 0; i < levels.Length; i++) {
			if (levels[i] == sceneName) {
				return i + 1;
			}
		}
		return -1;
	}
	
	// 0 for no level
	public int GetEpisode (int level) {
		if (level < 1 || level > episodes.Length) {
			return 0;
		}
		return episodes[level - 1];
	}
}
