/*
 * Runs a scripted cinematic. Activate freezes player control, grants immunity, optionally shows
 * cinema borders, and schedules MoveCamera, a dialogue and the delayed Activate targets; it can
 * also kill nearby enemies and put listed enemies into puppet mode. MoveCamera either hands the
 * shot to a CameraCommand or retargets the SoftFollow camera, and it schedules DeActivate when
 * stopTimer is positive. DeActivate restores the camera target or zoom, and TurnOffCinematics then
 * gives control back to the player. Nothing here clears activated, so an instance plays once.
 */
using UnityEngine;
using System.Collections;

public class CinematicEvent : MonoBehaviour {
    //Activate when player enters trigger
    public bool playerTrigger;
    //Is dialog able to trigger
    public bool dialogCanTrigger;
    //Black cinematic borders OR Not
    public bool blackBorders;

    //Cinematic event activated
    public bool activated;
    public bool returning;
    public bool moving;

    public bool playAtStart;
    public bool changeCameraTarget;
    public bool setBackPack;
    public float speed;
    public float stopTimer;
    public float cameraDelay;
    public float dialogDelay;

    GameObject oldTarget;
    public GameObject newCameraTarget;
    BoxCollider box;
    SoftFollow cameraScript;

    public CameraCommand cameraCommand;
    public DialogTrigger dialogTrigger;
    public Activate[] activs;
    public float[] activDelay;

    public bool stopGameTimer;
    public bool startTimer;
    public bool KillAllEnemies;
	public Collider[] enemies;
	GeneralEnemyController genControl;
	int layerMask;

    public GeneralEnemyController[] SetPuppets; //Enemies that are set puppets
    public LaserTrigger timerStop;
    // Use this for initialization
    void Start()
    {
        // Mask for layer 2 alone, so the KillAllEnemies search only finds colliders on that layer.
        layerMask = 1 << 2;

        cameraScript = RefCollection.cam.GetComponentInParent<SoftFollow>();
        // Remembered so that DeActivate can point the camera back at it when no CameraCommand is
        // set.
        oldTarget = GameObject.FindGameObjectWithTag("MainCameraTarget");
        if (changeCameraTarget && newCameraTarget == null)
        {
            // Falls back to a child named Target.
            newCameraTarget = transform.FindChild("Target").gameObject;
        }
        box = GetComponent<BoxCollider>();
        // The automatic start is skipped when loading from a checkpoint.
        if (playAtStart && !RefCollection.checkPoint.LoadCheckPoint)
        {
            Invoke("Activate", 0.5f);
        }
        // A delay array whose length does not match activs is replaced by zeros, so every target
        // fires at once.
        if (activDelay.Length != activs.Length)
        {
            activDelay = new float[activs.Length];
        }
    }

    public void Activate()
    {
        // Guards against a second run, and an inactive object ignores the call.
        if (!activated && gameObject.activeSelf)
        {
            activated = true;
            RefCollection.playerInput.ClearInput();
            RefCollection.pController.disableControls = true;
            RefCollection.pController.immunity = true;
            RefCollection.pMover.Halt();
            RefCollection.pMover.moving = false;
            if (RefCollection.gravgunScript.gunInUse)
            {
                RefCollection.gravgunScript.playDissolve = true;
                RefCollection.gravgunScript.DefaultMode();
            }


            // Borders are only turned on when the player controller has no cinematic flagged yet;
            // this is read before the next step sets that flag.
            if (blackBorders && !RefCollection.pController.cinematicEvent)
            {
                RefCollection.hudInfoCollector.CinemaMode(true);
            }

            //TARGET Set for the camera!
            RefCollection.pController.cinematicEvent = true;

            // With borders and no camera delay, the camera waits 2 seconds. The value is stored
            // back into cameraDelay and later also times the border removal in DeActivate.
            if (blackBorders && cameraDelay == 0)
                cameraDelay = 2f;

            Invoke("MoveCamera", cameraDelay);
            if (dialogTrigger != null)
            {
                Invoke("StartDialogue", dialogDelay);
            }
            for (int i = 0; i < activs.Length; i ++)
            {
                StartCoroutine(ActivateTargets(activs[i], activDelay[i]));
            }

            if (stopGameTimer)
            {
                RefCollection.hudInfoCollector.StopTimer();
                RefCollection.hudInfoCollector.SaveGame();
                if(timerStop != null)
                {
                    timerStop.CancelInvoke("DeActivateTimer");
                }
            }
            if (KillAllEnemies)
            {
                //Get all enemies from places
                enemies = Physics.OverlapSphere(transform.position, 25f, layerMask);
                // Of the colliders within 25 units on layer 2, only active ones tagged Enemy take
                // 200 damage through their GeneralEnemyController.
                for (int i = 0; i < enemies.Length; i++)
                {
                    if (enemies[i].gameObject.activeSelf)
                    {
						if(enemies[i].gameObject.tag == "Enemy")
						{
	                        genControl = enemies[i].GetComponent<GeneralEnemyController>();
	                        genControl.damageDealt = 200;
	                        genControl.DealDamage();
						}
                    }
                }
            }

            if (SetPuppets.Length > 0)
            {
                for (int i = 0; i < SetPuppets.Length; i++)
                {
                    SetPuppets[i].SetPuppetMode();
                }
            }
        }
    }

    void MoveCamera()
    {
        // Without a CameraCommand, a nonzero speed becomes the follow damping and moving is
        // raised; with one, its Activate applies the camera settings instead.
        if (cameraCommand == null)
        {
            if (speed != 0)
            {
                cameraScript.damping = speed;
            }
            moving = true;
        }
        else
        {
            cameraCommand.Activate();
        }
        if (changeCameraTarget)
        {
            if(speed != 0)
            {
                cameraScript.SetSlowSpeed(speed);
            }
            cameraScript.target = newCameraTarget;
        }
        // With a stopTimer of zero or less, DeActivate has to be called from outside.
        if (stopTimer > 0)
        {
            Invoke("DeActivate", stopTimer);
        }


    }

    IEnumerator ActivateTargets(Activate activ, float delay)
    {
        yield return new WaitForSeconds(delay);
        activ.Activated();
    }

    void StartDialogue()
    {
        dialogTrigger.RemoteTrigger();
    }

    void OnTriggerEnter(Collider other)
    {
        // Only colliders on layer 8 start the event, and only when playerTrigger is set.
        if (!activated)
        {
            //Player triggers the activation
            if (playerTrigger && other.gameObject.layer == 8)
                Activate();
        }
    }

    public void DeActivate()
    {
        returning = true;
        if (cameraCommand == null)
        {
            cameraScript.target = oldTarget;
        }
        else
        {
            cameraCommand.ResetZoom();
        }
        // With borders, both steps wait cameraDelay and control returns one second after the
        // borders go; for example, a cameraDelay of 2 removes the borders at 2 s and restores
        // control at 3 s. Without borders, control returns after 1 second.
        if (blackBorders)
        {
            Invoke("RemoveBorders", cameraDelay);
            Invoke("TurnOffCinematics", cameraDelay + 1f);
        }
        else
        {
            Invoke("TurnOffCinematics", 1f);
        }

    }

    void RemoveBorders()
    {
        RefCollection.hudInfoCollector.CinemaMode(false);
    }

    void TurnOffCinematics()
    {
		// Turning off the box collider stops any further trigger entries.
		box.enabled = false;
        returning = false;
        moving = false;
        RefCollection.playerInput.InputPrevented = false;
        RefCollection.pController.disableControls = false;
        RefCollection.pController.cinematicEvent = false;
        RefCollection.pController.immunity = false;
        RefCollection.pMover.fallTimer = 0;
        RefCollection.pMover.fallDamagePrevent = false;
        RefCollection.pMover.moveDisabled = false;
        if (setBackPack)
            RefCollection.pController.SetBackpackState();
        cameraScript.ReturnSpeed();
        // The camera goes back to the SoftFollow's own stored oldTarget, not to the one this
        // script found by tag.
        cameraScript.target = cameraScript.oldTarget;
        cameraScript.SetOffset(Vector3.zero);
        if (cameraCommand != null)
        {
            cameraCommand.ResetZoom();
        }
        if (startTimer)
        {
            RefCollection.gameTimer.Activate();
        }
    }
}
