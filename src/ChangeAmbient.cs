/*
 * Swaps the scene's lighting mood when something enters the trigger. Start records the ambient
 * colour and fog settings that RenderSettings holds at load. The first trigger entry then does one
 * of two things: it restores those recorded values and the original light object, or it applies
 * the inspector's ambient and fog values and switches to the new light. Both branches set isDone,
 * so each instance makes its change only once.
 */
using UnityEngine;

public class ChangeAmbient : MonoBehaviour
{
    [Header("Return values to scene originals?")]
    public bool returnOriginalsOnEnter;

    [Header("If not, use these:")]
    [Space(10)]
    [Space(10)]
    public GameObject originalLight;
    public GameObject newLight;

    //Ambient setting
    public Color AmbientColor;
    //Fog settings
    public bool useFog;
    public Color FogColor;
    public float fogStart;
    public float fogEnd;

    //Orig values
    Color origAmbientColor;
    Color origFogColor;
    float origFogStart;
    float origFogEnd;
    bool origUseFog;
    /// <summary>
    /// Set by the first trigger entry in either branch and never cleared here, so later entries
    /// change nothing.
    /// </summary>
    bool isDone;

    // Use this for initialization
    void Start()
    {
        origAmbientColor = RenderSettings.ambientLight;
        origFogColor = RenderSettings.fogColor;
        origFogStart = RenderSettings.fogStartDistance;
        origFogEnd = RenderSettings.fogEndDistance;
        origUseFog = RenderSettings.fog;
    }

    /// <summary>
    /// Any collider starts the change, since no tag or layer is checked.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!isDone)
        {
            if (returnOriginalsOnEnter)
            {
                if (newLight != null)
                    newLight.SetActive(false);
                originalLight.SetActive(true);
                RenderSettings.ambientLight = origAmbientColor;
                RenderSettings.fogColor = origFogColor;
                RenderSettings.fogStartDistance = origFogStart;
                RenderSettings.fogEndDistance = origFogEnd;
                RenderSettings.fog = origUseFog;
                isDone = true;
            }
            else
            {
                RenderSettings.fog = useFog;
                RenderSettings.ambientLight = AmbientColor;
                RenderSettings.fogColor = FogColor;
                RenderSettings.fogStartDistance = fogStart;
                RenderSettings.fogEndDistance = fogEnd;
                newLight.SetActive(true);
                originalLight.SetActive(false);
                isDone = true;
            }
        }

    }

}
