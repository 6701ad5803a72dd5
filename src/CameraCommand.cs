using UnityEngine;

public class CameraCommand : MonoBehaviour
{

    /*This script allows for script controlled commands on the main camera SoftFollow-script.
	You might want to activate camera settings on your level in the beginning or when reaching
	a checkpoint or a specific area of importance. 

	You may use the easy Trigger volumes to activate these commands. Feel free to use both
	toghether...

	Instructions on using the trigger volumes are below. 

	Things you may activate with easy triggers: (defaults)
	AFFECTS    
		Alternate FOV min and max fields - How close/far the camera zooms in (Pos  = Value changes toward target)
		Alternate other camera values - Camera position or view angle  (+- = Value interchanges between pos and neg)	
        Toggle locking of the screen or undo that



	TRIGGER USAGE
	One Camera command is cable of doing everything described above,
	but they will need to be triggered using one of the easy triggers. You may also 
	simply call them from some other script. Please call the public function Activate when you do
	so (For example: cameraCommand.Activate();).

	ZoomMinVal - Zoom Field Of View minimum
	ZoomMaxVal - Zoom Field Of View maximum

	PosOffsetspeed - How swiftly camera moves to it's offset position
	

	singleUse - Trigger the effect only once.


	FOV effect
	ZoomValueChange - Changes value from what's set as an original. You might not want to alter these settings but 
	are using the max and min to alter zoom. Plus values zoom out, negative in. Ignore this if you want to use 
	alternate zoom.

	Z o o m O u t S p e e d   -   Sets the speed by which all of the camera speed effects are dealt. Negative values may effect
	speeds in reverse...


	Other camera props:   (These are changed over to set when triggered!)

	Lock Camea In Place!

	PosOffset - You may offset camera position with various settings like depth, height or else

	PosOffsetSpeed - Camera speed to the offset position

	
	*/
    //Activate/Deactivate

    public bool ZoomBackToNormal; //This value resets the camera zoom back to normal
    public bool outsideActivated; //If you want to call the function on activate
    //Zoom mode
    public float ZoomMinVal; //Minimum zoom (if you want to maintain zoom, KEEP SAME as in soft follow!!!)
    public float ZoomMaxVal; //Max zoom (if you want to maintain zoom, KEEP SAME as in soft follow!!!)

    //ZoomOut mode
    public float ZoomValueChange; //Change value from original
    public float ResetAfterSeconds; //If you want camera to lock in place, set it to 0, else use values to set rememade time

    //Common
    public float zoomOutSpeed;

    //Angle steepness 
    [Header("--- Angle ---")]
    public bool SteepAngle; //Look at player with an angle
    public bool MediumAngle; //Look at player viewing from medium (between horizontal and steep)

    //Position
    [Header("--- Position offset ---")]
    public Vector3 posOffset;

    //Lock camera
    [Header("--- Lock cam in place? ---")]
    public bool Lock;

    //Use only once
    [Header("--- Fires only once ---")]
    public bool singleUse;

    private SoftFollow softF;
    //Camera
    public float PosOffsetSpeed = 5f;

    bool notFound; //A way to find SoftFollow script again if the game has changed to the second camera
    bool resetting;
    float origMinFov;
    float origMaxFov;
    float origPosSpeed;
    bool fired;
    bool doit;
    bool isPhone;


    void Start()
    {
        // Start reads SoftFollow fields directly, so the camera must already carry SoftFollow on
        // itself or a parent here; FindRef only guards later lookups.
        softF = RefCollection.cam.GetComponentInParent<SoftFollow>();
        // On phones each zoom bound that differs from the SoftFollow value is pulled in by 4, so a
        // 60 becomes 56; bounds equal to the SoftFollow value are kept as they are.
        if (RefCollection.deviceInfo.PhoneDevice)
        {
            //FoV CHANGE
            if (ZoomMinVal != softF.minFov)
                ZoomMinVal = ZoomMinVal - 4;
            if (ZoomMaxVal != softF.maxFov)
                ZoomMaxVal = ZoomMaxVal - 4;
        }
        origMinFov = softF.minFov;
        origMaxFov = softF.maxFov;
        origPosSpeed = softF.offsetSpeed;
        doit = false;
        fired = false;
        FindRef();
    }

    /// <summary>
    /// Re-captures the original FOV bounds whenever SoftFollow is found again, so ResetZoom returns
    /// to the current camera's values rather than the first camera's.
    /// </summary>
    void FindRef()
    {
        notFound = true;
        softF = RefCollection.cam.GetComponentInParent<SoftFollow>();
        if (softF != null)
        {
            origMinFov = softF.minFov;
            origMaxFov = softF.maxFov;
            notFound = false;
        }
    }


    void FixedUpdate()
    {
        // Retries the lookup every physics step until a SoftFollow is found.
        if (notFound)
            FindRef();
    }

    /// <summary>
    /// Public function for all optional trigger colliders
    /// </summary>
    public void Activate()
    {
        // A single-use command runs only while it has not fired yet; a reusable one runs on every
        // call.
        if (singleUse && !fired)
            doit = true;
        else if (singleUse && fired)
            doit = false;
        if (!singleUse)
            doit = true;
        if (doit)
            ChangeCameraProps();
    }

    void ChangeCameraProps()
    {
        if (singleUse && !fired)
            doit = true;
        else if (singleUse && fired)
            doit = false;
        if (!singleUse)
            doit = true;
        // Marked as fired before the changes apply, so a single-use command counts as spent even
        // when ZoomBackToNormal only resets.
        fired = true;

        if (doit)
        {
            if (!ZoomBackToNormal)
            {
                //Angle change
                if (SteepAngle)
                    softF.steepAngle = true;
                if (MediumAngle)
                    softF.mediumAngle = true;
                //FOV CHANGE
                //CHANGE FOV!
                //MIN
                softF.minFov += ZoomValueChange;
                //MAX
                softF.maxFov += ZoomValueChange;

                //FOV OFFSETS
                if (ResetAfterSeconds != 0 && !resetting)
                {
                    Invoke("ResetZoom", ResetAfterSeconds);
                    resetting = true;
                }
                else if (ResetAfterSeconds != 0 && resetting)
                {
                    CancelInvoke("ResetZoom");
                    resetting = false;
                }
                //Other settings
                if (PosOffsetSpeed != 0)
                    softF.SetOffsetSpeed(PosOffsetSpeed);
                // A non-zero zoom speed clears both angle flags and sets the in and out FOV speeds
                // to the same value.
                if (zoomOutSpeed != 0)
                {
                    softF.steepAngle = false;
                    softF.mediumAngle = false;
                    softF.m_Fov_Speed_Out = zoomOutSpeed;
                    softF.m_Fov_Speed_In = zoomOutSpeed;
                }
                if (posOffset != Vector3.zero)
                    softF.SetOffset(posOffset);
                // Always applied, so a command with Lock unset releases a lock set by an earlier
                // command.
                softF.LockCamera(Lock);
            }
            else
                ResetZoom();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // When outsideActivated is set, trigger volumes are ignored and only Activate from another
        // script applies the command.
        if (!outsideActivated)
        {
            if (singleUse && !fired)
                doit = true;
            if (!singleUse)
                doit = true;
            if (other.gameObject == RefCollection.player && doit)
            {
                ChangeCameraProps();

            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!outsideActivated)
        {
            if (other.gameObject == RefCollection.player)
            {
                // Leaving the volume clears the pending-reset flag, so the next entry schedules a
                // fresh reset instead of cancelling the old one.
                resetting = false;
            }
        }

    }

    //Reset
    public void ResetZoom()
    {
        //Reset zoom
        softF.steepAngle = false;
        softF.mediumAngle = false;
        softF.SetOffset(Vector3.zero);
        softF.SetOffsetSpeed(origPosSpeed);
        softF.LockCamera(false);
        softF.minFov = origMinFov;
        softF.maxFov = origMaxFov;
        // No reset is pending any more, so the next activation with ResetAfterSeconds schedules
        // a fresh one.
        resetting = false;
    }
}
