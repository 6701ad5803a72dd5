/*
 * Fills static fields once in Awake so that other scripts reach the player, the camera and the
 * managers without searching. The player is found by the Player tag, and its controller and mover
 * are read off that object, while the gravity gun and shield can also sit on its children. The
 * camera comes from Camera.main, and each manager from the first object of its type. A manager
 * that is missing gives null, but with no player or main camera those fields keep whatever an
 * earlier Awake left in them.
 */
using UnityEngine;

// first script in every level: collects the references the other scripts share
public class RefCollection : MonoBehaviour {
	
	public static GameObject player;
	public static PlayerController pController;
	public static Moving pMover;
	public static GravGun gravgunScript;
	public static PlayerShield playerShield;
	
	public static GameObject cam;
	public static CameraShake cameraShake;
	
	public static InputManager playerInput;
	public static GetDeviceInfo deviceInfo;
	public static AudioManager audioMan;
	public static LevelManager levelMan;
	public static HudInfoCollector hudInfoCollector;
	public static CheckPoint checkPoint;
	public static GameTimer gameTimer;
	
	void Awake () {
		player = GameObject.FindGameObjectWithTag("Player");
		if (player != null) {
			pController = player.GetComponent<PlayerController>();
			pMover = player.GetComponent<Moving>();
			gravgunScript = player.GetComponentInChildren<GravGun>();
			playerShield = player.GetComponentInChildren<PlayerShield>();
		}
		
		Camera mainCam = Camera.main;
		if (mainCam != null) {
			cam = mainCam.gameObject;
			cameraShake = cam.GetComponent<CameraShake>();
		}
		
		playerInput = FindObjectOfType<InputManager>();
		deviceInfo = FindObjectOfType<GetDeviceInfo>();
		audioMan = FindObjectOfType<AudioManager>();
		levelMan = FindObjectOfType<LevelManager>();
		hudInfoCollector = FindObjectOfType<HudInfoCollector>();
		checkPoint = FindObjectOfType<CheckPoint>();
		gameTimer = FindObjectOfType<GameTimer>();
	}
}
