/*
 * Links an electric hit to the thing it lands on. Start uses the parent's tag and layer and the
 * root's tag to decide whether the owner is an electric bomb, an enemy, the player or something
 * with an Activate component. StartEffect lowers the object by 0.5 units, shocks the owner and
 * shows the line renderer after 0.1 seconds. DealDamage then applies the hit to that owner, while
 * DisableEffect ends the effect without damage; both switch off the LightningBeam and the line.
 */
using UnityEngine;

public class ElectricTarget : MonoBehaviour {
    public bool electricSight;
    public bool electricDam;
    public bool nullParent;

    GeneralEnemyController genControl;
    LightningBeam lightningEffect;
    LineRenderer lineRend;
    public PlayerController pControl;
    Activate activ;
    ElectricBomb elBomb;
    public bool TeslaBot;
    Transform myTransform;

    public int damageAmount;
    // Use this for initialization
    void Start () {
        myTransform = transform;
        lineRend = GetComponent<LineRenderer>();
        lightningEffect = GetComponent<LightningBeam>();
        lineRend.enabled = false;
        if(myTransform.parent.tag == "Special")
        {
            elBomb = GetComponentInParent<ElectricBomb>();
        }
        if (myTransform.parent.tag == "Enemy")
        {
            genControl = GetComponentInParent<GeneralEnemyController>();
        }

        // Layer 8 on the parent marks the player, and a pControl that is already assigned is kept.
        if (myTransform.parent.gameObject.layer == 8 && pControl == null)
        {
            pControl = RefCollection.pController;
        }
        // An owner that is neither under a Player-tagged root nor an enemy gets an Activate from
        // among its parent's children, which DealDamage triggers.
        if (myTransform.root.tag != "Player" && genControl == null)
        {
            activ = transform.parent.GetComponentInChildren<Activate>();
        }


    }

    public void StartEffect()
    {
        myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y - 0.5f, myTransform.position.z);
        // nullParent skips shocking the owner, but the line is still shown.
        if (!nullParent)
        {
            if (genControl != null)
            {
                genControl.Shock();
            }
            if (pControl != null)
            {
                pControl.batterDrainSpeed = 115f;
                pControl.shocked = true;
            }
        }
        
        Invoke("EnableLine", 0.1f);
    }

    public void EnableLine()
    {
        lineRend.enabled = true;
    }

    public void DealDamage()
    {
        // TeslaBot lets the damage through even when nullParent is set.
        if (!nullParent || TeslaBot)
        {
            if (genControl != null)
            {
                // Adds 5 to the enemy's damageDealt before its DealDamage applies it.
                genControl.damageDealt += 5f;
                genControl.DealDamage();
            }
            if (pControl != null)
            {
                pControl.shockDamage = damageAmount;
                pControl.Shocked();
                lightningEffect.startPos = null;
                lightningEffect.endPos = null;
                lightningEffect.offset = Vector3.zero;
            }
            if (myTransform.root.gameObject.layer != 8 && genControl == null && elBomb == null)
            {
                activ.Activated();
            }
            if (elBomb != null && !elBomb.Charged)
                {
                    elBomb.Charge();
                }
            

            // A target with no player, bomb, enemy or TeslaBot owner is used once and switched
            // off. Others move back up by 0.5, undoing StartEffect's drop, and clear their
            // electric flags.
            if (pControl == null && elBomb == null && !TeslaBot && genControl == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y + 0.5f, myTransform.position.z);
                electricSight = false;
                electricDam = false;
            }
            // Also switched off once the player has been killed.
            if (RefCollection.pController.playerKilled)
                gameObject.SetActive(false);
        }
        else
        {
            myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y + 0.5f, myTransform.position.z);
            electricSight = false;
            electricDam = false;
        }
        lightningEffect.enabled = false;

        lightningEffect.activated = false;
        lineRend.enabled = false;
    }

    public void DisableEffect()
    {
        lineRend.enabled = false;
        if (!nullParent && pControl != null)
        {
            pControl.Shocked();
            lightningEffect.startPos = null;
            lightningEffect.endPos = null;
            lightningEffect.offset = Vector3.zero;
        }
        lightningEffect.offset = Vector3.zero;
        lightningEffect.dir = Vector3.zero;

        lightningEffect.activated = false;
        lightningEffect.enabled = false;
    }
}
