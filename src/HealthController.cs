/*
 * Tracks hit points for a tank, bot or SAM and runs its whole death sequence. Each Update keeps an
 * on-screen health slider over enemy and SAM objects. Callers push damage through
 * getHitWithDamage, which updates the bars, plays sounds and steers enemy bots toward the player
 * or summons helpers. When health reaches zero it spawns an explosion and schedules teardown with
 * Invoke: DelayedDestroy pays out cash and gold, blackens renderers, knocks robot bodies loose,
 * clears the tag and disables weapons, and DestroyAfterTime removes the object after TimeToReclaim
 * seconds. Start must run first, because it fills totalHealth, the camera and the bot reference
 * the rest of the class uses.
 */
using UnityEngine;
using System.Collections;

public class HealthController : MonoBehaviour {

	public float damage = 10.0f;
	public float health = 100.0f;
	private Camera MainCameraObject;
	/// <summary>
	/// Invoked once from DelayedDestroy; the empty lambda default lets it be called when nothing
	/// has subscribed.
	/// </summary>
	public System.Action onDeath = () => { };

	public int killCashValue = 700;
	public AudioClip ac;
	public GameObject HealthBarSlider;
	public GameObject explosionParticle;
	/// <summary>
	/// Starting health captured in Start; the slider shows health / totalHealth.
	/// </summary>
	private float totalHealth;
	public FillerBar healthBar;

	public int killGoldValue;

	public float TotalHealth {
		get {
			return totalHealth;
		}
	}

	public bool IsShieldActive = false;

	PartsAnimation partsanimation;
	/// <summary>
	/// Seconds DestroyAfterTime waits before removing this object and its debris.
	/// </summary>
	float TimeToReclaim = 8.0f;

	private EnemyBotControl _EnemyBotAnim;


	void Start () {
		// The debris model starts hidden, and animateParts reveals it after a robot body dies.
		partsanimation = this.GetComponentInChildren<PartsAnimation> ();

		if (partsanimation) {
			partsanimation.gameObject.SetActive (false);
		}

		_EnemyBotAnim = GetComponentInParent<EnemyBotControl> ();

		MainCameraObject = GameObject.FindGameObjectWithTag ("MainCamera").GetComponentInChildren<Camera> ();
		// Snapshot of the inspector health, so later ratios compare against the full value; for
		// example, 70 of 100 reads 0.7.
		totalHealth = health;

		if (this.gameObject.name == "PlayerTank1") {
			damage = 10.0f;
		}
	}
	
	void Update () {
		if (gameObject != null) {

			if (gameObject.CompareTag ("EnemyTank") || gameObject.CompareTag ("SAM")) {
				// Screen position whose z is the depth in front of the camera; a negative z means
				// the object is behind it.
				Vector3 ObjectPos = MainCameraObject.WorldToScreenPoint (gameObject.transform.position);
				if (HealthBarSlider != null) {
                    if (this.gameObject.name == "Transformer")
                    {
                        // Screen.height / 7 is integer division, so at 1080 pixels the bar sits
                        // 154 pixels above the object; other objects use / 40, which gives 27.
                        HealthBarSlider.transform.localPosition = new Vector3(ObjectPos.x - 20f, ObjectPos.y + Screen.height / 7, -1f);
                    }
                    else
                    { 
                        HealthBarSlider.transform.localPosition = new Vector3(ObjectPos.x - 20f, ObjectPos.y + Screen.height / 40, -1f);
                    }
					// Hides the bar while the object is behind the camera.
					if (ObjectPos.z > 0)
						HealthBarSlider.SetActive (true);
					else
						HealthBarSlider.SetActive (false);
				}
			}
		}
	}


	public GameObject RobotBody;
	public Renderer []toBlackenOnDeath;
	public Color deadColor;
	public GameObject gun, turret;
	public Vector3 forceVectorGun, forceVectorTurret;


	public GameObject []ObjectsToDisable;


	Rigidbody rig;

	public GameObject EnemyTankTurret;

	/// <summary>
	/// The parameter shadows the damage field, so the amount comes from the caller and not from
	/// this component's own damage value.
	/// </summary>
	public void getHitWithDamage(float damage) {
	    // Dead or shielded objects ignore hits, so the death branch and its Invoke calls run only
	    // on the hit that first takes health to zero or below.
	    if(health <= 0.0f) {
		    return;
	    }

	    if(IsShieldActive) {
		    return;
	    }

		// Health can go negative, so every later check uses <= 0.
		health -= damage;

		if (HealthBarSlider) {
			UISlider _UISlider = HealthBarSlider.GetComponent<UISlider> ();
			// Example: with 100 total and 25 left, the slider value is 0.25.
			_UISlider.value = health / totalHealth;
		} 

		//Play the expolosion sound
		Object.FindObjectOfType<Tank3DSoundManager>().Stop (Tank3DSoundManager.Sound.TankFire);
		Object.FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.HitExplosion);



		if (gameObject.CompareTag ("EnemyTank")) {
			// Low-health reaction below 30 for ordinary bots only; the Transformer and EnemyTank
			// names are excluded here and in the branches below.
			if(health <30 && this.gameObject.tag =="EnemyTank" && this.gameObject.name!= "Transformer" && this.gameObject.name!= "EnemyTank" ){

				if(!_EnemyBotAnim.activateJumpMode){
					_EnemyBotAnim.PlayAnimation(EnemyBotControl.EnemyBotAnim.Jump);
				}
				else if(this.gameObject.name== "EnemyTank"){
					Invoke ("jump", 0.2f);
				}
			}

			if (health <= 0.0f) {

				if(this.gameObject.name!= "Transformer" && this.gameObject.name!= "EnemyTank" ){
					// Setting the flag just before the next check means every dying ordinary bot
					// summons helpers.
					GetComponentInChildren<AIController>().canCallForHelp = true;
				}
 
				if(this.gameObject.name!= "Transformer" && this.gameObject.name!= "EnemyTank" && GetComponentInChildren<AIController>().canCallForHelp){
					callHelpingNPC();
				}

				Instantiate(explosionParticle, transform.position, transform.rotation);		

				if(this.transform.gameObject.name == "Transformer"){
					FlyingBot _FlyingBot = GetComponent<FlyingBot>();
					_FlyingBot.AnimateDeath();
				}
 
				// The object named EnemyTank is also torn down by destroyTransformer, alongside
				// the DelayedDestroy scheduled below.
				if(this.gameObject.name== "EnemyTank")
				{
					Invoke("destroyTransformer",0.2f);
					Debug.LogError ("Enemy Tank Destroyed");
				}
 
				// Freezes whichever animation system the bot uses: ani if it is set, otherwise the
				// legacy Animation component.
				if(RobotBody != null && this.transform.root.gameObject.name!= "Transformer" && this.gameObject.name!= "EnemyTank" ){
					if(_EnemyBotAnim.ani != null)
						_EnemyBotAnim.ani.enabled=false;
					else
						_EnemyBotAnim.gameObject.GetComponent<Animation>().enabled=false;
				}

				// Teardown runs 0.2 s later through DelayedDestroy rather than inside this call.
				Invoke ("DelayedDestroy", 0.2f);
            }
		    else {

				if(this.gameObject.name != "Transformer" && this.gameObject.name!= "EnemyTank"){
					// At or below minHealthForHelp the bot calls helpers if it is allowed to; in
					// either branch it heads for the player's position and plays its walk
					// animation.
					if(health <= GetComponentInChildren<AIController>().minHealthForHelp)
					{
						if(this.GetComponentInChildren<AIController>().canCallForHelp){
							callHelpingNPC();
						}
						Vector3 target = GameObject.FindGameObjectWithTag("PlayerTank").transform.position; 
						if (_EnemyBotAnim != null && _EnemyBotAnim.GetComponent <UnityEngine.NavMeshAgent> () != null) {
							_EnemyBotAnim.GetComponent <UnityEngine.NavMeshAgent> ().SetDestination (target); 
							_EnemyBotAnim.PlayAnimation (EnemyBotControl.EnemyBotAnim.Walk);
						} 
						
					} 
					else {
						Vector3 target = GameObject.FindGameObjectWithTag ("PlayerTank").transform.position;
						if (_EnemyBotAnim) {	
							UnityEngine.NavMeshAgent _NavMeshAgent = _EnemyBotAnim.GetComponent <UnityEngine.NavMeshAgent> ();
							// Only an enabled agent gets a destination here.
							if (_NavMeshAgent != null && _NavMeshAgent.enabled) {
								_EnemyBotAnim.GetComponent <UnityEngine.NavMeshAgent> ().SetDestination (target);
							}
							_EnemyBotAnim.PlayAnimation (EnemyBotControl.EnemyBotAnim.Walk);
						}
					}
				}
				
			}
		}
		else if (gameObject.CompareTag ("PlayerTank")) {
			if(health <= 0.0f) {
				Instantiate(explosionParticle, transform.position, transform.rotation);	
				Invoke ("DelayedDestroy", 0.2f);
			}
		
		} else if (gameObject.CompareTag ("SAM")) {
			if (health <= 0.0f) {
				Instantiate (explosionParticle, transform.position, transform.rotation);	
				Invoke ("DelayedDestroy", 0.2f);
			}
		}

		// The FillerBar gets the raw health value, while the slider gets a 0 to 1 ratio.
		if (healthBar != null) 
        {
            healthBar.updateBar (health);
					
		}

		// SendMessage reaches components on this GameObject that have the named method, and
		// DontRequireReceiver stops an error when none does; TankParticleEffectsController listens
		// for the hit hook.
		if(this.health <= 0)
		{
			SendMessage("HealthControllerDeathHook", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			SendMessage("HealthControllerHitHook", SendMessageOptions.DontRequireReceiver);
		}
	}

	void jump ()
	{	
		
	}

	void callHelpingNPC ()
	{	
		// Each EnemyTank-tagged object with an AIController in its children is a candidate helper.
		GameObject[] EnemyTanks = GameObject.FindGameObjectsWithTag ("EnemyTank");
		if(this.gameObject.name!= "Transformer" && this.gameObject.name!= "EnemyTank" )
		{
			// With this flag set, the batch compared below is always batchIdForHelp rather than
			// batchId.
			GetComponentInChildren<AIController>().helperIsDifferentBatch = true;
			foreach (GameObject _Destination in EnemyTanks) {

				AIController NPCTank = _Destination.GetComponentInChildren<AIController> ();

				if (NPCTank != null) {
				
					int batchId = GetComponentInChildren<AIController> ().batchId;
					if(GetComponentInChildren<AIController>().helperIsDifferentBatch)
					{
						batchId = GetComponentInChildren<AIController>().batchIdForHelp;
					}

					// A matching helper is sent to the player's current position through the
					// NavMeshAgent and EnemyBotControl on its AIController object's parent.
					if (NPCTank.canGoForHelp && _Destination.GetComponentInChildren<AIController> ().batchId == batchId) {
						Vector3 target = GameObject.FindGameObjectWithTag ("PlayerTank").transform.position; 
						_Destination.transform.parent.GetComponent <UnityEngine.NavMeshAgent> ().SetDestination (target); 
						_Destination.transform.parent.GetComponent <EnemyBotControl> ().PlayAnimation(EnemyBotControl.EnemyBotAnim.Walk);
					}
				}
			}
		} 
	}

	/// <summary>
	/// Death handling for the object named EnemyTank: it removes the slider and turret, darkens the
	/// materials, stops the Animator and NavMeshAgent, and deletes the whole root hierarchy three
	/// seconds later.
	/// </summary>
	void destroyTransformer() { 

		if (HealthBarSlider) {
			Destroy (HealthBarSlider);
			Destroy (EnemyTankTurret);
		}

		// Renderer.materials returns per-renderer instances, so only this object's renderers
		// change colour.
		for (int i = 0; i < toBlackenOnDeath.Length; i++) {
			if (toBlackenOnDeath [i] != null) {
				for (int j = 0; j < toBlackenOnDeath [i].materials.Length; j++) {
						toBlackenOnDeath [i].materials [j].color = deadColor;
					}
			}
		}
		GetComponent<Animator>().enabled=false;
		GetComponent<UnityEngine.NavMeshAgent>().enabled=false;

		Invoke ("DeleteEnemyTank", 3.0f); 
	}

	void DeleteEnemyTank ()
	{
		Destroy (this.transform.root.gameObject);
	}

	void DelayedDestroy() {
	 
	    // Only non-player deaths pay out, into the static Constants totals.
	    if(!CompareTag("PlayerTank"))
		{
		    Constants.currentCash += killCashValue;
		    Constants.currentCoin += killGoldValue;
 	    }

		onDeath();



		if (HealthBarSlider) {
			Destroy (HealthBarSlider);
		}

		for (int i = 0; i < toBlackenOnDeath.Length; i++) {
			if (toBlackenOnDeath [i] != null) {
				for (int j = 0; j < toBlackenOnDeath [i].materials.Length; j++) {
						toBlackenOnDeath [i].materials [j].color = deadColor;
					}
			}
		}
 

		// For robot bodies, the body is parented here, the Rigidbody switches to physics with a
		// backward impulse of 200000, the parent's NavMeshAgent is destroyed, and the debris shows
		// 1.1 s later.
		if (RobotBody != null) {

			RobotBody.transform.parent = transform;
			

  
			rig = gameObject.GetComponent<Rigidbody>(); 
			if(rig != null)
			{
				rig.isKinematic = false;

				Vector3 dir = transform.forward;
				dir=dir*-1.0f;
				gameObject.GetComponent<Rigidbody>().AddForce(dir*200000, ForceMode.Impulse);
				rig.useGravity = true;
			}


			

			UnityEngine.NavMeshAgent _NavMeshAgent = this.transform.parent.GetComponent<UnityEngine.NavMeshAgent> ();
			Destroy(_NavMeshAgent);


			Invoke("animateParts",1.1f);
		}
		else if (CompareTag("EnemyTank")) {
			_EnemyBotAnim.PlayAnimation(EnemyBotControl.EnemyBotAnim.Death);
		}

		// Clearing the tag drops this object from tag lookups and CompareTag checks, such as the
		// helper search in callHelpingNPC and the ray test in TankController.fireRocket.
		tag = string.Empty;


		// Tanks lose their turret collider, particle effects and rocket objects; anything without
		// a TankController is handled as a SAM, so its controllers and cannons are shut down.
		TankController _TankController = GetComponent<TankController> ();
		if (_TankController != null) {
			if (_TankController.TankTurret != null) {
				Collider TankTurretCollider = GetComponent<TankController> ().TankTurret.collider;
				if (TankTurretCollider) {
					GetComponent<TankController>().TankTurret.collider.enabled = false;
				}
			}
 
			ParticleSystem [] _ParticleSystemList = GetComponentsInChildren<ParticleSystem> ();
			foreach (var item in _ParticleSystemList) {
				item.gameObject.SetActive (false);
			}

			RocketController [] _RocketControllerList = GetComponentsInChildren<RocketController> ();
			foreach (var item in _RocketControllerList) {
				item.gameObject.SetActive (false);
			}
		}
		else 
		{
			Tank3DSAMController [] _Tank3DSAMControllerList = GetComponentsInChildren<Tank3DSAMController> ();
			foreach (var item in _Tank3DSAMControllerList) {
				item.enabled = false;
				item.collider.enabled = false;
			}


			Tank3DSAMCannon [] _Tank3DSAMCannonList = GetComponentsInChildren<Tank3DSAMCannon> ();

			foreach (var item in _Tank3DSAMCannonList) {
				item.Deactivate();
			}
		}

		StartCoroutine (DestroyAfterTime ());
	}
	/// <summary>
	/// Moves the hidden debris to this object's grandparent, levels its rotation, drops it 3 units
	/// and shows it.
	/// </summary>
	void animateParts()
	{

		//Play the expolosion sound
		Object.FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.FallImpact);
		if (partsanimation != null && partsanimation.transform.parent != null) {
			partsanimation.transform.parent = transform.parent.parent;
			partsanimation.transform.localEulerAngles = new Vector3 (0, 0, 0);
			partsanimation.transform.position = new Vector3 (partsanimation.transform.position.x, partsanimation.transform.position.y - 3.0f, partsanimation.transform.position.z); 
			partsanimation.gameObject.SetActive (true);
		}
	}

	IEnumerator DestroyAfterTime() {
	    yield return new WaitForSeconds(TimeToReclaim);
		// The debris is destroyed separately because animateParts may have moved it out of this
		// hierarchy.
		if(partsanimation)
			Destroy (partsanimation.gameObject);
		Destroy (this.gameObject);
	}
}
