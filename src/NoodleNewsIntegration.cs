/*
 * Starts a news client session on Start and again each time the app resumes, showing a creative
 * after each resume. Time.timeScale is set to 0 while a creative is about to show and back to 1
 * once it is dismissed. DontDestroyOnLoad keeps the object alive across scene loads.
 */
using UnityEngine;

public class NoodleNewsIntegration : MonoBehaviour
{
    private void Start()
    {
        this.StartSession();
        NoodleNewsClient.OnWillShowCreative += this.NoodleNewsClient_OnWillShowCreative;
        NoodleNewsClient.OnDidDismissCreative += this.NoodleNewsClient_OnDidDismissCreative;
        DontDestroyOnLoad(base.gameObject);
    }

    private void NoodleNewsClient_OnDidDismissCreative(bool positiveActionTaken)
    {
        Time.timeScale = 1f;
    }

    private void NoodleNewsClient_OnWillShowCreative(bool shouldMuteAudio)
    {
        Time.timeScale = 0f;
    }

    private void OnApplicationPause(bool paused)
    {
        if (!paused)
        {
            this.StartSession();
            this.ShowCreative();
        }
    }

    private void ShowCreative()
    {
        NoodleNewsClient.ShowCreative();
    }

    private void StartSession()
    {

       Debug.Log("[NN] Start Session google");
       NoodleNewsClient.StartSession("google");
    }
}
