/*
 * Changes the spawnRate of one or more ObjectSpawners on a repeating timer, with one coroutine per
 * spawner, each driven by the entries at the same index of the four parallel arrays.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ChangeSpawnRate : MonoBehaviour
{
    public ObjectSpawner[] targetSpawners;

    public float[] ChangeInterval;
    public float[] changeByValue;
    public bool[] plusOrMinus;
    public float[] startDelay;
	// Use this for initialization
	void Start () {
	    // With no spawners assigned, the ObjectSpawner on this object is used, and index 0 of each
	    // array applies to it.
	    if(targetSpawners.Length == 0)
        {
            targetSpawners = new ObjectSpawner[1];
            targetSpawners[0] = GetComponent<ObjectSpawner>();
        }
        for (int i = 0; i < targetSpawners.Length; i++)
        {
            StartCoroutine(Activate(i, startDelay[i], changeByValue[i], plusOrMinus[i], ChangeInterval[i]));
        }
	}

    IEnumerator Activate(int i, float delay, float changeAmount, bool posnegative, float repeat)
    {
        yield return new WaitForSeconds(delay);
        if (posnegative)
            targetSpawners[i].spawnRate += changeAmount;
        else
            targetSpawners[i].spawnRate -= changeAmount;
        // Clamped from below at 2: a rate of 3 lowered by 4 gives -1, which becomes 2.
        if(targetSpawners[i].spawnRate < 2f)
        {
            targetSpawners[i].spawnRate = 2f;
        }
        yield return new WaitForSeconds(repeat);
        // Each round restarts the coroutine with the same arguments, so every round waits delay
        // plus repeat seconds.
        StartCoroutine(Activate(i, delay, changeAmount, posnegative, repeat));
    }
}
