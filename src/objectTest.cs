using UnityEngine;

// marks a platform's object
public class objectTest : MonoBehaviour {
}
