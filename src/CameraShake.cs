using UnityEngine;

public class CameraShake : MonoBehaviour
{

    public bool Shake;
    /// <summary>
    /// Shake amount max value
    /// </summary>
    public float ShakeAmount;

    /// <summary>
    /// Current shake amount for x, y and z
    /// </summary>
    Vector3 _shakeAmount;

    /// <summary>
    /// Natural dampening of the value
    /// </summary>
    public float shakeDamping;

    /// <summary>
    /// Per-axis random offsets drawn each frame within plus or minus shOrig.
    /// </summary>
    float sx, sy, sz;
    float shOrig;
    bool begin;
    Transform myTransform;
    // Use this for initialization
    bool delayedSet;
    void Start()
    {
        Shake = false;
        _shakeAmount.x = ShakeAmount;
        _shakeAmount.y = ShakeAmount;
        _shakeAmount.z = ShakeAmount;
        myTransform = transform;
        shOrig = (ShakeAmount / 2);
        begin = false;
        delayedSet = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (delayedSet)
        {
            delayedSet = false;
        }
        if (Shake)
        {
            // If Shake was set from outside without ShakeCam, the first frame only initialises the
            // shake and moves nothing.
            if (!begin)
            {


                //Newly begin a shake, restart the shakeAmount value
                ShakeCam();
            }
            else
            {
                // shOrig decays toward zero each frame; with damping 2 at 60 fps it loses about 3%
                // a frame.
                shOrig = (Mathf.Lerp(shOrig, 0f, shakeDamping * Time.deltaTime));

                //Set up the shake amount by getting random float value based on shake amount max value
                sx = Random.Range(-shOrig, shOrig);
                sy = Random.Range(-shOrig, shOrig);
                sz = Random.Range(-shOrig, shOrig);

                // Below 0.01 the shake stops and no offset is added on that frame.
                if (shOrig < 0.01f)
                {
                    shOrig = 0f;
                    Shake = false;
                    begin = false;

                    delayedSet = true;
                }

                else
                {
                    _shakeAmount.Set(sx, sy, sz);
                    // Offsets add to localPosition and are never subtracted here, so the camera's
                    // parent or follow script has to pull it back.
                    myTransform.localPosition += _shakeAmount;
                }
            }
        }
    }

    public void ShakeCam()
    {
        Shake = true;
        _shakeAmount.x = ShakeAmount;
        _shakeAmount.y = ShakeAmount;
        _shakeAmount.z = ShakeAmount;
        // The random range is half of ShakeAmount on each side, so ShakeAmount 1 shakes within
        // plus or minus 0.5.
        shOrig = (ShakeAmount / 2f);
        begin = true;
        delayedSet = false;
    }

    public void BigShake()
    {
        Shake = true;
        _shakeAmount.x = ShakeAmount * 3f;
        _shakeAmount.y = ShakeAmount * 3f;
        _shakeAmount.z = ShakeAmount * 3f;
        // Three times the normal range: ShakeAmount 1 shakes within plus or minus 1.5.
        shOrig = (ShakeAmount * 1.5f);
        begin = true;
        delayedSet = false;
    }
}
