/*
 * Keeps player settings in persistentDataPath/settings.xml. When that file is missing it is seeded
 * from the settingsText asset. The file is read into mySettings, a list of id/value/orig entries.
 * Load copies those entries into fields and applies the volumes, and Save writes the fields back
 * into the entries and then writes the file. Start takes one of two paths: a delayed normal start,
 * or an immediate reset path that rewrites the last episode. Language is held as a float index
 * 0–7, which several methods turn into names or codes.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Security;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsManager : MonoBehaviour {
	/// <summary>
	/// Always holds the same settings.xml path as saveFile.
	/// </summary>
	string myFile;
	public float sfx_vol;
	public float music_vol;
	public float orig_sfx;
	public float orig_music;
	public bool showJoy;
	public bool iCloud;
	public bool origCloud;
		
	public List<Setting> mySettings;
	public AudioManager audioMan;
    public bool resetScene;

    private string fileName;
    private string saveFile;
    public TextAsset settingsText;
    public int lastLev;
    public int lastEp;
    private GetDeviceInfo deviceInfo;
    public bool LoadOnWake = false;

    // checks if this scene is a game level
    public bool isGameLevel;
    private LevelManager levelMan;
    public bool menuScene;


    // language: English, Francais, Espanol, Portuguese, Italian, Deutsch, Russian, Chinese

    private float language;

    // the values of the language slider:
    //		0		--		English
    //		1		--		Francais
    //		2		--		Espanol
    //		3		--		Portuguese
    //		4		--		Italian
    //		5		--		Deutsch
    //		6		--		Russian
    //		7		--		Chinese

    public void ChangeLanguage (string lang) {
        // Only the English names that ReturnLanguageID returns map back to an index. A native name
        // such as "Français" from ReturnLanguage falls through to 0.
        if (lang == "English") {
            language = 0f;
        }
        else if (lang == "French") {
            language = 1f;
        }
        else if (lang == "Spanish") {
            language = 2f;
        }
        else if (lang == "Portuguese") {
            language = 3f;
        }
        else if (lang == "Italian") {
            language = 4f;
        }
        else if (lang == "German") {
            language = 5f;
        }
        else if (lang == "Russian") {
            language = 6f;
        }
        else if (lang == "Chinese") {
            language = 7f;
        }
        else {
            language = 0f;
        }
    }

    public float ReturnLanguageFloat () {
        return language;
    }

    public string ReturnLanguageID () {
        // Exact float comparison works for the whole-number indices set above. A stored value such
        // as 2.5 read by Load falls through to English.
        if (language == 0f) {
            return "English";
        }
        else if (language == 1f) {
            return "French";
        }
        else if (language == 2f) {
            return "Spanish";
        }
        else if (language == 3f) {
            return "Portuguese";
        }
        else if (language == 4f) {
            return "Italian";
        }
        else if (language == 5f) {
            return "German";
        }
        else if (language == 6f) {
            return "Russian";
        }
        else if (language == 7f) {
            return "Chinese";
        }
        else {
            return "English";
        }
    }

    public string ReturnLanguage () {
        if (language == 0f) {
            return "English";
        }
        else if (language == 1f) {
            return "Français";
        }
        else if (language == 2f) {
            return "Español";
        }
        else if (language == 3f) {
            return "Português";
        }
        else if (language == 4f) {
            return "Italiano";
        }
        else if (language == 5f) {
            return "Deutsch";
        }
        else if (language == 6f) {
            return "Русский";
        }
        else if (language == 7f) {
            return "繁體中文";
        }
        else {
            return "English";
        }
    }

    /// <summary>
    /// For example, index 5 returns "DE". Any value outside 0–7 returns "EN".
    /// </summary>
    public string ReturnLanguageExt () {
        if (language == 0f) {
            return "EN";
        }
        else if (language == 1f) {
            return "FR";
        }
        else if (language == 2f) {
            return "ES";
        }
        else if (language == 3f) {
            return "PT";
        }
        else if (language == 4f) {
            return "IT";
        }
        else if (language == 5f) {
            return "DE";
        }
        else if (language == 6f) {
            return "RU";
        }
        else if (language == 7f) {
            return "CH";
        }
        else {
            return "EN";
        }
    }
		

	// Use this for initialization
	void Start () {
		// In a reset scene no audio or device references are taken, and the reset path runs at
		// once.
		if (resetScene == false) {
            if (this.menuScene) {
                // The menu scene looks up components on this object. Other scenes get shared
                // instances from RefCollection.
                deviceInfo = this.GetComponent<GetDeviceInfo>();
                if (audioMan == null) {
                    audioMan = this.GetComponent<AudioManager>();
                }
            }
            else {
                deviceInfo = RefCollection.deviceInfo;
                audioMan = RefCollection.audioMan;
            }
            isGameLevel = false;
			if (!this.menuScene) {
				Invoke("delayedStart", 0.25f);
			}
			else {
				// delayedStart reads levelMan on the menu path, so it must be cached before the
				// invoke runs.
				this.levelMan = this.GetComponent<LevelManager>();
				Invoke("delayedStart", 0.25f);
			}
		}
		else {
			resetStart();
		}
	}
		
	/// <summary>
	/// Reads the file right away and loads it, with read exceptions only logged. It then forces
	/// LastEp to 3 and saves half a second later.
	/// </summary>
	void resetStart () {
		// the name of the file we want to use
		fileName = "settings";
        saveFile = Application.persistentDataPath + "/settings.xml";
        if (!File.Exists(saveFile)) {
            CreateLoadSaveFile();
        }
        myFile = Application.persistentDataPath + "/settings.xml";
		try {
			mySettings = XmlParser.Read<Setting>(myFile, false, false);
		}
		catch (Exception) {
			Debug.Log("[SettingsManager] XMLRead exception in resetStart");
		}
		// Since resetScene is true here, SetAll leaves the audio untouched.
		Load();
		// update the episode so continue will start messages from
		// current episode
		SetLastEp(3);
		Invoke("Save", 0.5f);
	}
		
	void delayedStart () {
		// the name of the file we want to use
		fileName = "settings";
        saveFile = Application.persistentDataPath + "/settings.xml";

        // A scene counts as a game level when LevelManager has an ID for its name, meaning the
        // lookup does not return -1. This decides what Save records for LastLevel and LastEp.
        if (!deviceInfo.MenuScene) {
            if (RefCollection.levelMan.GetStringID(SceneManager.GetActiveScene().name) == -1) {
                isGameLevel = false;
            }
            else {
                isGameLevel = true;
            }
        }
        else {
            if (this.levelMan.GetStringID(SceneManager.GetActiveScene().name) == -1)
            {
                isGameLevel = false;
            }
            else
            {
                isGameLevel = true;
            }
        }

        if (!File.Exists(saveFile))
        {
            CreateLoadSaveFile();
        }

        myFile = Application.persistentDataPath + "/settings.xml";

		// Unlike resetStart, this read has no exception handling. Fields are filled only when
		// LoadOnWake is set.
		mySettings = XmlParser.Read<Setting>(saveFile, false, false);
		if (LoadOnWake) {
			Load();
		}
    }

    /// <summary>
    /// Copies the settingsText asset over saveFile. Write failures are logged and not rethrown.
    /// </summary>
    void CreateLoadSaveFile () {
        try
        {
            saveFile = Application.persistentDataPath + "/settings.xml";
        }
        catch
        {
            Debug.Log("[SettingsManager] persistent data path is null");
        }

        try
        {
            File.WriteAllText(saveFile, settingsText.text);
        }
        catch
        {
            Debug.Log("[SettingsManager] write all text failed");
        }
    }
		
	// sets the values of sounds and music
	void SetAll () {
		// Skipped in a reset scene, where audioMan is never assigned.
		if (resetScene == false) {
			audioMan.SetSFXvol(sfx_vol);
			audioMan.SetMUSICvol(music_vol);
		}
	}

	public void Load() {
		// Each known id overwrites its field, so with duplicate ids the last entry wins, and
		// unknown ids are ignored. Joy compares the float, so 0.5 reads as true. iCloud casts to
		// int first, so 0.5 becomes 0 and reads as false.
		foreach (Setting item in mySettings) {
			if (item.id == "Joy") {
				if (item.value == 0) {
					showJoy = false;
				}
				else {
					showJoy = true;
				}
			}
			else if (item.id == "Sfx") {
				sfx_vol = item.value;
				orig_sfx = item.orig;
			}
			else if (item.id == "Music") {
				music_vol = item.value;
				orig_music = item.orig;
			}
            else if (item.id == "LastLevel")
            {
                // The int cast truncates, so 3.9 becomes level 3.
                lastLev = (int)item.value;
            }
            else if (item.id == "LastEp") {
                lastEp = (int)item.value;
            }
			else if (item.id == "iCloud") {
				if ((int)item.value == 0) {
					iCloud = false;
				}
				else {
					iCloud = true;
				}
			}
            else if (item.id == "Language") {
                language = item.value;
            }
		}
		SetAll();
	}

    // update XML file values for original sound and music values
    // and to update last played level and episode
    public void Save () {
        // Only the value fields are written back. The orig entries stay as read, which keeps the
        // defaults that Reset_Sfx and Reset_Music restore.
        foreach (Setting item in mySettings) {
            if (item.id == "Joy") {
                if (showJoy) {
                    item.value = 1;
                }
                else {
                    item.value = 0;
                }
            }
            else if (item.id == "Sfx") {
                item.value = sfx_vol;
            }
            else if (item.id == "Music") {
                item.value = music_vol;
            }
            else if (item.id == "LastLevel")
            {
                // Outside a game level, LastLevel is stored as 0. LastEp keeps its previous lastEp
                // instead.
                if (isGameLevel)
                {
                    lastLev = RefCollection.levelMan.currentLevel;
                }
                else
                {
                    lastLev = 0;
                }
                item.value = lastLev;
            }
            else if (item.id == "LastEp")
            {
                if (isGameLevel)
                {
                    lastEp = RefCollection.levelMan.GetEpisode(RefCollection.levelMan.currentLevel);
                }
                item.value = lastEp;
            }
            else if (item.id == "iCloud") {
                if (iCloud) {
                    item.value = 1;
                }
                else {
                    item.value = 0;
                }
            }
            else if (item.id == "Language") {
                if (item.value != language) {
                    item.value = language;
                }
            }
        }
        myFile = Application.persistentDataPath + "/settings.xml";
        // Seeds the file only when it is missing. The Write below then replaces its contents with
        // the updated list.
        if (!File.Exists(myFile) && settingsText != null) {
            File.WriteAllText(saveFile, settingsText.text);
        }
        XmlParser.Write<Setting>(mySettings, myFile, true, true, false);
    }

    // returns the last played episode, useful when continuing the game
    public float GetLastEp () {
        // Reads the list, not the lastEp field. Returns -1 when no LastEp entry exists.
        foreach (Setting item in mySettings) {
            if (item.id == "LastEp") {
                return item.value;
            }
        }
        return -1;
    }

    // changes the episode value to the current episode
    public void SetLastEp (float val) {
        // Updates every LastEp entry. With no such entry, neither the list nor lastEp changes.
        foreach (Setting item in mySettings)
        {
            if (item.id == "LastEp")
            {
                item.value = val;
                lastEp = (int)val;
            }
        }
    }


    // SET VALUES
    public void Set_Sfx (float val) {
        // Only stores the value. Unlike Reset_Sfx, it neither calls AudioManager nor saves.
        sfx_vol = val;
    }

    public void Set_Music (float val) {
        music_vol = val;
    }


    // RESET VALUES
    public void Reset_Sfx() {
        // orig_sfx comes from the file's orig entry, read in Load.
        sfx_vol = orig_sfx;
        audioMan.SetSFXvol(sfx_vol);
    }

    public void Reset_Music() {
        music_vol = orig_music;
        audioMan.SetMUSICvol(music_vol);
    }


    // GET VALUES
    public float Get_Sfx() {
        return sfx_vol;
    }

    public float Get_Music() {
        return music_vol;
    }

    public bool GetJoy() {
        return showJoy;
    }

    public bool GetCloud() {
        return iCloud;
    }

    // iCloud switch
    public void SwitchCloud () {
        iCloud = !iCloud;
    }
		
	/// <summary>
	/// Volumes go back to their originals, the joystick is turned on and iCloud returns to
	/// origCloud. If the file exists it is deleted, rebuilt from settingsText, read again, and
	/// saved with these reset fields. If the file is missing, nothing is written.
	/// </summary>
	public void ResetAll() {
		Reset_Sfx();
        Reset_Music();
        showJoy = true;
        iCloud = origCloud;
        saveFile = Application.persistentDataPath + "/settings.xml";
        if (File.Exists(saveFile)) {
            File.Delete(saveFile);
            CreateLoadSaveFile ();
            mySettings = XmlParser.Read<Setting>(saveFile, false, false);
            Save();
        }
	}
}
