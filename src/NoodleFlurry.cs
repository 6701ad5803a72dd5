using UnityEngine;

public class NoodleFlurry : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// The key is passed as it stands; the second argument is a flag passed to the plugin.
		Prime31.FlurryAnalytics.startSession("YOUR_FLURRY_API_KEY", false);
    }
}
