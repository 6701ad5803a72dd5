/*
 * String pairs a read-only id with its text, as read from XML. StringController waits 0.01 s after
 * Awake, finds its references, then loads "strings" plus the device's language suffix and sets
 * isReady. Fetch searches the loaded list in order, so callers should check isReady first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class String {
	string id_string;
	public string mystring;

	public string id {
		get { return id_string; }
		private set { id_string = value; }
	}
	
	public String () {}
	public String (string s_id,string i) {
		id = s_id;
		mystring = i;
	}
}


public class StringController : MonoBehaviour {

	public SettingsManager setMan;
    public GetDeviceInfo deviceMan;
    public bool gameLevel = false;

	public string myFile;
    private bool isAwake = false;
    public bool isReady = false;

	public List<String> myStrings;

    void Awake () {
        isReady = false;
        // isAwake is set only in GetRef. A repeated Awake before then cancels the pending call, so
        // only one GetRef is scheduled.
        if (!isAwake) {
            CancelInvoke("GetRef");
            Invoke("GetRef", 0.01f);
        }
    }

    void GetRef () {
        isAwake = true;
        if (gameLevel) {
            // In game levels the SettingsManager is looked up on the object named "Ingame_GUI".
            setMan = GameObject.Find("Ingame_GUI").GetComponent<SettingsManager>();
            deviceMan = RefCollection.deviceInfo;
        }
        else {
            if (setMan == null) {
                Debug.Log("StringController can't find SettingsManager");
            }
        }

        Load();
    }

	// Load Strings file
	public void Load () {
		myFile = "strings" + deviceMan.lang_ext;
		myStrings = XmlParser.Read<String>(myFile, false, false);
        isReady = true;
	}

	/// <summary>
	/// Returns the text of the first entry whose id matches, or string.Empty when none does. For
	/// example, Fetch of an unknown id returns "".
	/// </summary>
	public string Fetch (string what) {
		string output = string.Empty;
		foreach (String entry in myStrings) {
			if (entry.id == what) {
				output = entry.mystring;
				return output;
			}
		}
		return output;
	}
}
