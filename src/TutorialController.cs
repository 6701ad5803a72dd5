using UnityEngine;
using System.Xml;
using System.Xml.XPath;

// tutorial manager
public class TutorialController : MonoBehaviour {
	
	// max number of tutorial images shown
	public int max_pages = 5;
	// number of included tutorials
	public string[] TutorialID;
	// stores tutorial content in text and image (strings pointing to a resource sprite)
	public string[,] m_text;
	public string[,] m_image;
	
	public int num_tutorials;
	public int num_images;
	
	// xml parser variables
	private XmlDocument xmlDoc;
	public TextAsset textXml;
	
	public int[] num_pages;
	// pointers to sprites used for the narrator
	public Sprite[,] tutImages;

	
	// iterator
	private int i;
	private int j;
	private int t;
	
	// sizes the arrays, then reads each tutorial and loads its page images
	void Start () {
		num_tutorials = TutorialID.Length;
		num_pages = new int[num_tutorials];
		m_text = new string[num_tutorials,max_pages];
		m_image = new string[num_tutorials,max_pages];
		tutImages = new Sprite[num_tutorials,max_pages];
		
		loadXMLFromAssets ();
		for (i=0;i<num_tutorials;i++){
			readXml(TutorialID[i],i);
		}
		
		for (i=0;i<num_tutorials;i++){
			for (j=0;j<num_pages[i];j++){
				tutImages[i,j] = Resources.Load<Sprite>("Tutorial/" + m_image[i,j]);
			}
		}
	}
	
	// finds a single tutorial by checking the tutorial ID in the TutorialID array
	public int FindTutorial (string t) {
		int found = -1;
		for (i=0;i<TutorialID.Length;i++){
			if (t == TutorialID[i]) {
				found = i;
				break;
			}
		}
		return found;
	}
	
	// loads xml file
	private void loadXMLFromAssets(){
		xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(textXml.text);
	}
	
	// reads xml content
	private void readXml (string query, int slot){
		// setup search string
		string XPath = "TutorialCollection/Tutorial[id='"+query+"']";
		XmlNodeList wordOutput,sentenceOutput;
			
		// save the number of images found in the current tutorial
		t = 0;
		foreach (XmlElement item in xmlDoc.SelectNodes(XPath)){	
			wordOutput = item.SelectNodes("Image");
			t = wordOutput.Count;
		}
		// save found data from xml into the text and image arrays
		num_images += t;
		num_pages[slot] = t;
		foreach (XmlElement item in xmlDoc.SelectNodes(XPath)){	
			wordOutput = item.SelectNodes("Image");
			sentenceOutput = item.SelectNodes("Text");
			for (t=0;t<wordOutput.Count;t++){
				m_image[slot,t] = wordOutput[t].InnerText;
				// Each Image is paired with the Text at the same index, so a tutorial needs at
				// least as many Text entries as Image entries.
				m_text[slot,t] = sentenceOutput[t].InnerText;
			}
		}
	}
}
