using UnityEngine;
using System.Xml;
using System.Xml.XPath;

// class that serves the tips to the hud
public class TipController : MonoBehaviour {
	
	public string[] tipID;
	private int num_tips;
	
	// xml parser variables
	private XmlDocument xmlDoc;
	private TextAsset XmlFile;
	private string[] tut_Icon;
	public string[] tut_Text;
	public Sprite tut_Sprite;
	private Sprite[] mySprites;
	
	// TRACK PANEL SCRIPT
	public UITrackPanel trackpanel;
	private UITrackPanel prevTrack;
	
	// testing
	public string testLanguage;
	
	// iterator
	private int i;
	private int j;
	private int k;
	
	void Start() {
		
		// choose xml language
		string langFile;
		
		// A non-empty testLanguage overrides the device language, for example "IT" loads "tipsIT".
		if (testLanguage == string.Empty) {
			langFile = "tips" + RefCollection.deviceInfo.lang_ext;
		}
		else {
			langFile = "tips" + testLanguage;
		}
		
		XmlFile = (TextAsset) Resources.Load<TextAsset>(langFile);
		
		loadXMLFromAssets ();
		// Arrays are sized from tipID, so tip slots follow the inspector order of tipID.
		num_tips = tipID.Length;
		tut_Icon = new string[num_tips];
		tut_Text = new string[num_tips];
		mySprites = new Sprite[num_tips];
		
		// reader for each tip id
		for (i=0;i<num_tips;i++){
			readXml(tipID[i],i);
		}
		
		// set the sprite for each tip
		for (i=0;i<num_tips;i++){
			// Tips with no Image entry leave a null name, so Resources.Load gets "Tutorial/"
			// alone.
			mySprites[i] = Resources.Load<Sprite>("Tutorial/" + tut_Icon[i]);
		}
	}
	
	// loads xml file
	private void loadXMLFromAssets(){
		xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(XmlFile.text);
	}
	
	// reads xml content
	private void readXml (string query, int slot){
		// The id is placed inside quotes in the XPath, so an id containing a single quote breaks
		// the query.
		string XPath = "TipCollection/Tip[id='"+query+"']";
		XmlNodeList wordOutput,sentenceOutput;
			
		foreach (XmlElement item in xmlDoc.SelectNodes(XPath)){	
			wordOutput = item.SelectNodes("Image");
			sentenceOutput = item.SelectNodes("Text");
				
			// Only the first Image and Text of a matching tip are kept; a later duplicate tip
			// overwrites the slot.
			tut_Icon[slot] = wordOutput.Count > 0 ? wordOutput[0].InnerText : null;
			tut_Text[slot] = sentenceOutput[0].InnerText;
		}
	}
	
	// shows the tip on the desired panel
	// (Tip, gameobject containing UITrackPanel script, leave it on top)
	public void ShowTip (string tutID, GameObject target, bool up) {
		// Unknown ids are ignored; otherwise the previous panel is hidden before the new one is
		// remembered.
		k = FindTip(tutID);
		if (k != -1) {
			if (tut_Icon[k] != null) {
				RefCollection.hudInfoCollector.ShowTip(tut_Text[k],mySprites[k],0,target,up);
			}
			else {
				RefCollection.hudInfoCollector.ShowTip(tut_Text[k],null,0,target,up);
			}
			
			// save the current panel position
			if (prevTrack != null) {
				prevTrack.Hide();
				trackpanel = null;
			}
			trackpanel = target.GetComponent<UITrackPanel>();
			prevTrack = trackpanel;
		}
	}
	
	// hide next update
	public void HideTip () {
		// HideTip and RemoteHide need a tip to have been shown first, since trackpanel is set
		// there.
		RefCollection.hudInfoCollector.HideTip();
		trackpanel.HideDelay(0.2f);
	}
	
	// hide next update (panel caller)
	public void RemoteHide () {
		trackpanel.HideDelay(0.2f);
	}

	/// <summary>
	/// Returns the index of the first matching id, or -1.
	/// </summary>
	int FindTip (string str) {
		int found = -1;
		for (j=0;j<num_tips;j++){
			if (tipID[j] == str) {
				found = j;
				break;
			}
		}
		return found;
	}
}
