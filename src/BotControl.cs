using UnityEngine;

/// <summary>
/// Tank driven by joystick and firing-button events; turns the root toward the stick direction
/// while keeping the turret top's world rotation.
/// </summary>
public class BotControl : MonoBehaviour {
	
	public AudioSource botSound;
	
	public Animator _AnimControl;
	
	public RocketController _Rocket;
	public GunController _Gun;

	public GunController _Gun2;

	public static class AnimState
	{
		public static class LocoMo
		{
			public const string Horizontal = "Horizontal";
			public const string Vertical = "Vertical";
		}
	}
	
	public Transform Top;
	public Transform Root;
	public Transform Base;
	
	private Tank3DSoundManager soundmanager;
	private Animator[] _FiringAnimators = new Animator[0];
	
	private TurretAimScript _Turret;
	
	private Quaternion OriginalRot;
	
	private Vector3 Input;
	
	private float angle;
	
	float thrust = 1.0f;
	float acceleration = 10.0f;
	
	
	/// <summary>
	/// Handlers are static events, so they must be removed in OnDisable or a destroyed tank keeps
	/// receiving input.
	/// </summary>
	void OnEnable()
	{
		//Subscribe to input events 
		SingleJoyStickController.OnInput	+= OnInput;
		FiringButtonController.OnFiringStart += OnFiringStart;
		FiringButtonController.OnFiringStop += OnFiringStop;

	}
	
	void OnDisable()
	{
		//Unsubscribe to input events 
		SingleJoyStickController.OnInput	-= OnInput;
		FiringButtonController.OnFiringStart -= OnFiringStart;
		FiringButtonController.OnFiringStop -= OnFiringStop;

	}
	
	/// <summary>
	/// Everything below needs _Rocket; without it _Turret stays null and there are no firing
	/// animators to switch.
	/// </summary>
	void Start () {
		
		if(_Rocket != null)
		{
			if(!_Rocket.OverrideDamage)
			{
				_Rocket.damage = gameObject.GetComponent<HealthController>().damage;
			}
			//store this for future use 
			_Turret = GetComponentInChildren<TurretAimScript>();
			soundmanager = FindObjectOfType<Tank3DSoundManager>();
			_FiringAnimators = Top.GetComponentsInChildren<Animator>();
			// Starts with the firing animators switched off until the fire button is pressed.
			OnFiringStop();
		}

	}
	
	void Update () {
		
	} 
	
	/// <summary>
	/// HaltMovement zeroes all input; HaltTurning keeps only forward y and z, so the stick can no
	/// longer steer.
	/// </summary>
	void OnInput(Vector3 input)
	{
		if(Tank3DGamePlayTutorial.HaltMovement)
			{
				input = new Vector3(0, 0, 0);
			}

		if(Tank3DGamePlayTutorial.HaltTurning)
			{
				input = new Vector3(0,input.y >0 ? input.y : 0 ,input.z);
			}
		//Store 
		Input = input;
		
		//set animation params 
		_AnimControl.SetFloat(AnimState.LocoMo.Vertical, input.x);
		_AnimControl.SetFloat(AnimState.LocoMo.Horizontal, input.y);
	}

	public void fireRocket()

	{
		if (gameObject.CompareTag("PlayerTank"))
		{
			FindObjectOfType<Tank3DSoundManager >().Play (Tank3DSoundManager.Sound.TankFire);
		}
		Vector3 fwd = new Vector3(0, 0, 100);
		fwd = _Rocket.transform.TransformDirection(fwd);
		Debug.DrawLine(_Rocket.transform.position, fwd*1000);
		_Rocket.fire(_Turret._Target);
	}

	public void fireGunBullets ()

	{
		if (gameObject.CompareTag("PlayerTank"))
		{
			FindObjectOfType<Tank3DSoundManager >().Play (Tank3DSoundManager.Sound.GunFire);
		}
		Vector3 fwd = new Vector3(0, 0, 100);
		fwd = _Gun.transform.TransformDirection(fwd);
		Debug.DrawLine(_Gun.transform.position, fwd*1000);

		_Gun.fire();
		_Gun2.fire();
	}

	/// <summary>
	/// Input is consumed once per frame and cleared, so the tank only turns on frames where OnInput
	/// fired.
	/// </summary>
	void LateUpdate () {
		
		
		//Rotation 
		//if we are getting input then alter the angle accordingly and rotate only the top part 
		if(Input.magnitude > 0 && !Tank3DGamePlayTutorial.HaltTurning)
		{
			//store the top rotation so we can set it later (this is because we are going to rotate the whole bode)
			OriginalRot = Top.rotation;
			
			//get angle relative to 0,0 of the world
			angle = Mathf.Rad2Deg * Mathf.Asin( Vector3.Dot(Input,  Vector3.right));
			
			float dir = Input.x >= 0 ? -1: 1 ;
			
			// Backward stick mirrors the angle past 90: x=0.5,y<0 gives asin 30, dir -1, angle
			// -90+(-90-30) = -210.
			if(Input.y < 0 )
			{
				angle = dir * 90 + ( dir * 90 - angle);
			}
			
			//set the root rotation
			Root.rotation = Quaternion.Slerp( Base.rotation, Quaternion.Euler(Top.rotation.eulerAngles + Vector3.up * angle), Time.deltaTime);
			
			//set the top rotation back to original 
			Top.rotation = OriginalRot;
			
		}
		//reset input 
		Input = Vector3.zero;
	}
	
	void OnFiringStart()
	{
		foreach(Animator amtr in _FiringAnimators)
		{
			amtr.enabled = true;
			amtr.enabled = true;
		}
	}
	
	void OnFiringStop()
	{
		foreach(Animator amtr in _FiringAnimators)
		{
			amtr.enabled = false;
			amtr.enabled = false;
		}
	}
	

	
	void PlayWalkSound()
	{

	}

	/// <summary>
	/// Starting from a zero vector, the magnitude test can never pass, so the branch below only
	/// runs if that start changes.
	/// </summary>
	public void getTarget() {
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag ("EnemyTank");
		Vector3 maxEnemyDirection =  new Vector3(0,0,0);
		Vector3 targetDirection =  new Vector3(0,0,0);
		foreach(GameObject g in gameObjects)
		{
				// Compares the difference of distances from the origin, not the distance between
				// the two tanks.
				if(maxEnemyDirection.magnitude > Mathf.Abs(transform.position.magnitude - g.transform.position.magnitude))
			{
					maxEnemyDirection = transform.position - g.transform.position;
			}
		}
		Vector3 emptyVector = new Vector3(0,0,0);
		if(maxEnemyDirection != emptyVector)
		{
			FindObjectOfType<Tank3DSoundManager >().Play (Tank3DSoundManager.Sound.GunFire);
			targetDirection = maxEnemyDirection;
			_Gun.transform.Translate(Vector3.forward * 1 * Time.deltaTime);
			Vector3 rot =  Quaternion.LookRotation( targetDirection - transform.position).eulerAngles ;
			transform.rotation = Quaternion.Slerp( transform.rotation, Quaternion.Euler(rot), 0.5f);
			thrust += acceleration;

		}

	}
}
