/*
 * Destroys its own GameObject once its effect has run: after the particle system's duration if
 * there is one, otherwise after the length of the Animation's clip.
 */
using UnityEngine;

public class DestroyFX : MonoBehaviour {

    float duration;

    ParticleSystem pSystem;
    Animation anim;

	// Use this for initialization
	void Start () {
        if (GetComponent<ParticleSystem>())
        {
            pSystem = GetComponent<ParticleSystem>();
            duration = pSystem.duration;
        }
        else
        {
            anim = GetComponent<Animation>();
            duration = anim.clip.length;
        }
        Invoke("Destroy", duration);
	}

    void Destroy()
    {
        Destroy(gameObject);
    }
}
