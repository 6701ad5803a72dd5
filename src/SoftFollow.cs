//main camera will follow player
using UnityEngine;

public class SoftFollow : MonoBehaviour {
	public float damping = .15f;
	public GameObject target;
	public GameObject oldTarget;
	public float m_Fov_Speed_Out = 1.3f;
	public float m_Fov_Speed_In = 1.07f;
	public float minFov;
	public float maxFov;
	public bool adjustCamBgColor;
	public bool zoomEnabled = true;
	public bool steepAngle;
	public bool mediumAngle;
	public Vector3 m_Angle_Steep = new Vector3(55, 315, 0);
	public Vector3 m_Angle_Normal = new Vector3(50, 315, 0);
	public Vector3 m_Angle_Medium = new Vector3(50, 315, 0);
	public Vector3 posOffset = new Vector3(0,0,0);
	public float curOffset;
	Vector3 newOffset = Vector3.zero;
	public float maxOffset = 2;
	public float offsetSpeed = 1.01f;
	Vector3 curAngle, curPos, steepPos, normalPos, mediumPos;
	Camera FoV;
	bool angleChanged;
	Vector3 velocity = Vector3.zero;
	float m_Fov = 18;
	Rigidbody myRigi;
	Moving pMover;
	public float origSpeed;
	bool changeOffset = false;
	bool lockdown = false;
	
	/// <summary>
	/// The field of view range is 23 to 25 degrees, or 19 to 21 on phones.
	/// </summary>
	void Awake(){
		minFov = 23;
		maxFov = 25;
		
		if(RefCollection.deviceInfo.PhoneDevice) 
		{
			minFov -= 4;
			maxFov -= 4;
		}
	}
	
	public bool IsOffsetting(){return changeOffset;}
	
	void Start () {
		pMover = RefCollection.pMover;
		// The follow target is found once, by the "MainCameraTarget" tag.
		target = GameObject.FindGameObjectWithTag("MainCameraTarget");
		oldTarget = target;
		if(target == null)
		{
			Debug.Log("No target found for camera!");
		}
		FoV = GetComponentInChildren<Camera>();
		if (adjustCamBgColor)
			GetComponentInChildren<Camera>().backgroundColor = RenderSettings.fogColor;
		myRigi = GetComponent<Rigidbody>();
		//angles
		steepPos = new Vector3(18.9f, 38.6f, -18.9f);
		normalPos = new Vector3(20, 34.5f, -20);
		mediumPos = new Vector3(20, 34.5f, -20);
		// The angles set here replace any inspector values.
		m_Angle_Steep = new Vector3(55, 315, 0);
		m_Angle_Normal = new Vector3(50, 315, 0);
		m_Angle_Medium = new Vector3(50, 315, 0);
	
		curPos = normalPos;
		curAngle = m_Angle_Normal;
		// origSpeed keeps the starting damping so ReturnSpeed can undo SetSlowSpeed.
		origSpeed = damping;
		changeOffset = false;
		lockdown = false;
	}
	
	void CheckAngle()
	{
		// steepAngle wins over mediumAngle. Each Lerp covers a fraction speed*deltaTime of the
		// remaining gap, for example 1.3*0.02 = 2.6% per step, so the camera eases in
		// exponentially.
		if( steepAngle ){
			curAngle = Vector3.Lerp(curAngle, m_Angle_Steep, m_Fov_Speed_Out*Time.deltaTime);
			// While locked down the position holds, but the angle keeps easing.
			if( !lockdown )
				curPos = Vector3.Lerp(curPos, steepPos + posOffset, m_Fov_Speed_Out*Time.deltaTime);
		}
		else if( mediumAngle ){
			curAngle = Vector3.Lerp(curAngle, m_Angle_Medium, m_Fov_Speed_Out*Time.deltaTime);
			if( !lockdown )
				curPos = Vector3.Lerp(curPos, mediumPos + posOffset, m_Fov_Speed_Out*Time.deltaTime);
		}
		else {
			curAngle = Vector3.Lerp(curAngle, m_Angle_Normal, m_Fov_Speed_Out*Time.deltaTime);
			if( !lockdown )
				curPos = Vector3.Lerp(curPos, normalPos + posOffset, m_Fov_Speed_Out*Time.deltaTime);

		}
		// After SetOffset, posOffset keeps easing toward newOffset on every step until ResetOffset.
		if( changeOffset )
			posOffset = Vector3.Lerp(posOffset, newOffset, offsetSpeed*Time.deltaTime);
		FoV.transform.rotation = Quaternion.Euler(curAngle);
		FoV.transform.localPosition = curPos;

	}
	
	void FixedUpdate () {
		if(zoomEnabled)
		{
			// The view widens toward maxFov while the player moves and narrows to minFov at rest.
			// m_Fov starts at 18, below both ranges, so it widens over the first steps.
			if(pMover.moving){
				m_Fov = Mathf.Lerp(m_Fov, maxFov, Time.deltaTime  * m_Fov_Speed_Out);
			}else{
				m_Fov = Mathf.Lerp(m_Fov, minFov, Time.deltaTime  * m_Fov_Speed_In);
			}
			FoV.fieldOfView = m_Fov;
		}
		CheckAngle();
		
		// damping is SmoothDamp's smooth time, so a larger value makes the rig trail the target
		// longer.
		myRigi.MovePosition(Vector3.SmoothDamp(myRigi.position, target.transform.position, ref velocity, damping));
	}

	public void SetOffset( Vector3 offset )
	{
		changeOffset = true;
		newOffset = offset;
	}
	
	public void SetOffsetSpeed( float s )
	{
		offsetSpeed = s;
	}
	
	public void LockCamera( bool isLockedDown )
	{
		lockdown = isLockedDown;
	}

	public void SetSlowSpeed( float speed )
	{
		damping = speed;
	}

	public void ReturnSpeed()
	{
		damping = origSpeed;	
	}
	
	public void ResetOffset() 
	{
		// posOffset snaps to zero, while curPos keeps easing toward the unoffset position.
		posOffset = Vector3.zero;	
		changeOffset = false;
	}
}
