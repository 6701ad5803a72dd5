using UnityEngine;

// switches on the next object of its pool at its position every spawnRate seconds
public class ObjectSpawner : MonoBehaviour {
	
	public float spawnRate = 5f;
	public GameObject[] pool;
	
	float timer;
	int next;
	
	void Update () {
		timer += Time.deltaTime;
		if (timer >= spawnRate && pool.Length > 0) {
			timer = 0;
			pool[next].transform.position = transform.position;
			pool[next].SetActive(true);
			next = (next + 1) % pool.Length;
		}
	}
}
