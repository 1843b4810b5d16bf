/*
 * Drives one enemy's animator, movement controller, health bar and gunfire. One second after
 * start, setup derives a name from the enemy type and starts an idle routine from the starting
 * behaviour. Update then fires while the animator's IsShoot flag is on, keeps the health canvas
 * facing the player and refreshes aim for aiming behaviours. getAlert swaps the idle routine for a
 * looping combat coroutine chosen by name, and the first damageHit after setup alerts every enemy
 * in the scene. Once IsDead is set, Update, damageHit, the pose methods and each coroutine restart
 * return early.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SniperEnemies : MonoBehaviour {

	public string MyName;

	public Enemies TypeOfEnemies;
	public enum Enemies {
		Select = 0,
		Chief = 1,
		Commandor = 2,
		Soldier = 3,
		Ranger = 4,
	};


	/// <summary>
	/// Read when setup runs and by Update every frame; the coroutines rewrite it to switch between
	/// a random aim sweep and aiming at the player.
	/// </summary>
	public Behave CurrentBehave;
	public enum Behave {
		Select = 0,
		STANDING = 1,
		AIMING_RANDOM = 2,
		AIMING_PLAYER = 3,
		WALKING = 4,
		RUNING = 5,
		AIMING_WALKING = 6,
		AIMING_WALKING_PLAYER = 7,
		AIMING_RUNING = 8,
		AIMING_RUNING_PLAYER = 9,
	};

	public Animator Anim;
	public iMove Controller;

	public float walkSpeed = 4F;
	public float _walkSpeedAnim = 0.2F;
	public float runSpeed = 10F;
	public float _runSpeedAnim = 0.8F;

	public float[] StandingAnim;
	public bool canTakeRest;

	public float aimingX;
	public float aimingY;

	public GameObject gun;
	public int indexOfStandingAnim = 0;

	public bool randomStanding;
	public bool randomMovement;

	public GameObject player;
    
    public bool Alert;

	public bool isTarget;

	public float Health = 100;
	public GameObject CanvasObject;
	public float alertDelay = 2f;
	public float ThreatTime = 10f;
	public Image HealthBar;
	public float AttackDamage = 10f;
	public Image mainTargetPointer;

	public int cashReward;
	public int score;

	public bool canAlertOther = false;

	public AudioSource audioController;

	public GameObject bullet;
	public Transform bulletSpawnPoint;
	public AudioClip[] FireSound;
	int fireSoundIndex = 0;

	public float fireRate = 2.0F;
	/// <summary>
	/// Seconds since the last shot; it only grows while the animator's IsShoot flag is on.
	/// </summary>
	private float bulletTime = 0.0F;

	private bool canThreatLevel;
	/// <summary>
	/// Last sweep values written by aiming; the stop methods ease them back to zero.
	/// </summary>
	private float valueAimX;
	private float valueAimY;

	void Awake(){
		// Overrides any inspector value with the first Canvas found on this object or its
		// children.
		CanvasObject = GetComponentInChildren<Canvas> ().gameObject;
        player = GameObject.FindGameObjectWithTag("Player");
        audioController = GetComponent<AudioSource>();

		// If the parent carries hoMove, the parent's iMove drives movement; otherwise this
		// object's own iMove does.
		if (transform.parent != null && transform.parent.gameObject.GetComponent<hoMove>()) { // check if the GO is child of the hero
						Controller = transform.parent.gameObject.GetComponent<iMove> ();
				} else {
						Controller = GetComponent<iMove> (); //else we're using the standalone animal and must call the iMove controller.
				}
		Anim = GetComponent<Animator> ();
		Anim.SetFloat ("InputMagnitude", 0f);
	}

	void Start () {
		// Setup runs one second later, so for that first second Update acts on the CurrentBehave
		// set in the inspector.
		Invoke ("setup",1f);
	}

	void setup () {
		
		// Health is on a 0 to 100 scale, so 40 health fills the bar to 0.4.
		HealthBar.fillAmount = Health / 100;
		
		canAlertOther = true;
		if (PlayerPrefs.GetString ("GPTarget") == MyName) {
			mainTargetPointer.enabled = true;
		} else {
			mainTargetPointer.enabled = false;
		}

		// Each enemy gets its own shot interval between 0.2 and 1 second, replacing the inspector
		// value.
		fireRate = Random.Range (0.2f, 1f);

		// These names are the strings getAlert matches; Commandors match none of its branches. A
		// Chief's gun stays hidden until it is alerted.
		switch (TypeOfEnemies) {
			case Enemies.Chief:
				MyName = "Chiefs";
				gun.GetComponent<MeshRenderer>().enabled =false;
				break;
			case Enemies.Commandor:
				MyName = "Commandors";
				break;
			case Enemies.Ranger:
				MyName = "Rangers";
				break;
			case Enemies.Soldier:
				MyName = "Soldiers";
				break;
		}

		// WALKING starts the roaming loop; AIMING_PLAYER and Select start nothing here and rely on
		// Update.
		switch (CurrentBehave) {
			case Behave.STANDING:
				standing ();
				break;

			case Behave.AIMING_RANDOM:
				aiming ();
				break;

			case Behave.AIMING_WALKING:
				aiming ();
				walking ();
				break;

			case Behave.AIMING_RUNING:
				aiming ();
				runing ();
				break;

			case Behave.AIMING_WALKING_PLAYER:
				aimingToPlayer ();
				walking ();
				break;

			case Behave.AIMING_RUNING_PLAYER:
				aimingToPlayer ();
				runing ();
				break;

			case Behave.WALKING:
				StartCoroutine (_roaming ());
				break;

			case Behave.RUNING:
				runing ();
				break;
		}
	}

	void Update () {

		if (Anim.GetBool ("IsDead")) {
			CanvasObject.SetActive(false);
			return;
		}

		if (Anim.GetBool ("IsShoot")) {
			// With fireRate 0.5 at 60 frames a second, a bullet spawns about every 31 frames.
			// FireSound must hold at least one clip; clips play in turn and wrap back to the
			// first.
			bulletTime += Time.deltaTime;
			if (bulletTime > fireRate) {
				bulletTime = 0.0f;
				Instantiate (bullet, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
				audioController.PlayOneShot(FireSound[fireSoundIndex]);
				fireSoundIndex++;
				if(fireSoundIndex > FireSound.Length-1){
					fireSoundIndex = 0;
				}
			}
		}

		if (Input.GetKeyUp (KeyCode.A)) {
			getAlert();
		}

		// Slerp clamps its factor to 1, so at 60 frames a second the canvas closes about 83% of
		// the remaining angle per frame and below 50 frames it snaps straight on.
		var targetRot = Quaternion.LookRotation(player.transform.position - CanvasObject.transform.position);
		CanvasObject.transform.rotation = Quaternion.Slerp(CanvasObject.transform.rotation, targetRot, Time.deltaTime * 50f);

		// Only aiming behaviours are refreshed per frame; walking, running and standing keep the
		// animator values set when they started.
		switch (CurrentBehave) {
		case Behave.AIMING_PLAYER:			
			aimingToPlayer ();
			break;
			
		case Behave.AIMING_RANDOM:
			aiming ();
			break;
		case Behave.AIMING_WALKING:
			aiming ();
			break;
		case Behave.AIMING_RUNING:
			aiming ();
			break;
		case Behave.AIMING_WALKING_PLAYER:
			aimingToPlayer ();
			break;
		case Behave.AIMING_RUNING_PLAYER:
			aimingToPlayer ();
			break;
		
		}

		if (Input.GetKeyDown (KeyCode.H)) {
			damageHit(10f);
		}
	}

	public void getAlert (){
						// Clearing canAlertOther stops this enemy from broadcasting again when
						// hit, and stopping coroutines ends any roaming loop before the combat
						// loop starts.
						canAlertOther = false;
						Controller.looptype = iMove.LoopType.random;
						StopAllCoroutines ();
						if (MyName.Equals ("Chiefs")) {
								gun.GetComponent<MeshRenderer>().enabled =true;
								StartCoroutine (_reload_and_shoot ());
						} else if (MyName.Equals ("Soldiers")) {
								StartCoroutine (_roaming_standing_shooting ());
						} else if (MyName.Equals ("Rangers")) {
								StartCoroutine (_standing_shooting ());
						}

	}


	IEnumerator _roaming()   
	{
		if (Anim.GetBool ("IsDead")) {
			CanvasObject.SetActive(false);
			yield break;
		}
        
		// play animation
		CurrentBehave = Behave.AIMING_RANDOM;
		stoped();
		// Random.Range with ints excludes its upper bound, so this waits 10 to 14 whole seconds.
		yield return new WaitForSeconds(Random.Range(10,15));
            
		// after random time frame play another animation
		walking();
		yield return new WaitForSeconds(Random.Range(3,6));
            
		// random time frame play another animation
		standing();
		yield return new WaitForSeconds(Random.Range(5,10));
            
		// random time frame round and play time frame again
		runing();
		yield return new WaitForSeconds(Random.Range(10,15));
            
		// Each cycle starts a fresh coroutine and lets this one end, so the dead check above runs
		// once per cycle.
		StartCoroutine (_roaming());
	}


	IEnumerator _standing_shooting()   
	{
		if (Anim.GetBool ("IsDead")) {
			CanvasObject.SetActive(false);
			yield break;
		}
		yield return new WaitForSeconds(Random.Range(0,5));
		Anim.SetTrigger("ReloadTrg");
		Anim.SetBool("IsShoot", false);
		yield return new WaitForSeconds(1);
		
		// play animation
		stoped();
		// Values 0 to 4 out of 0 to 9 pick the 0.7 pose, an even split.
		int r = Random.Range (0,10);
		if (r < 5) {
			Anim.SetFloat ("StandingPose", 0.7f);
		} else {
			Anim.SetFloat ("StandingPose", 0.1f);
		}
		Anim.SetBool ("IsShoot",true);

		// While this holds, Update turns the body and aim toward the player every frame.
		CurrentBehave = Behave.AIMING_PLAYER;
		yield return new WaitForSeconds(Random.Range(3,6));

		StartCoroutine (_standing_shooting());
	}


	/// <summary>
	/// Soldier cycle: shoot 3 to 9 s, reload, walk 0 to 1 s, shoot again 5 to 14 s, then run with a
	/// random aim sweep for 0 to 1 s before repeating.
	/// </summary>
	IEnumerator _roaming_standing_shooting()   
	{
		if (Anim.GetBool ("IsDead")) {
			CanvasObject.SetActive(false);
			yield break;
		}
		yield return new WaitForSeconds(Random.Range(0,5));
		Anim.SetTrigger("ReloadTrg");
		Anim.SetBool("IsShoot", false);
		yield return new WaitForSeconds(1);
		
		// play animation
		stoped();
		int r = Random.Range (0,10);
		if (r < 5) {
			Anim.SetFloat ("StandingPose", 0.7f);
		} else {
			Anim.SetFloat ("StandingPose", 0.1f);
		}
		Anim.SetBool ("IsShoot",true);
		CurrentBehave = Behave.AIMING_PLAYER;
		yield return new WaitForSeconds(Random.Range(3,10));

		Anim.SetTrigger("ReloadTrg");
		Anim.SetBool("IsShoot", false);
		yield return new WaitForSeconds(1);
		
		// play animation
		CurrentBehave = Behave.AIMING_PLAYER;
		walking();
		yield return new WaitForSeconds(Random.Range(0,2));


		// random time frame play another animation
		stoped();
		int m = Random.Range (0,10);
		if (m < 5) {
			Anim.SetFloat ("StandingPose", 0.7f);
		} else {
			Anim.SetFloat ("StandingPose", 0.1f);
		}
		Anim.SetBool ("IsShoot",true);
		
		CurrentBehave = Behave.AIMING_PLAYER;
		yield return new WaitForSeconds(Random.Range(5,15));
            
            
		// random time frame play another animation
		Anim.SetBool("IsShoot", false);
		CurrentBehave = Behave.AIMING_RANDOM;
		runing();
		yield return new WaitForSeconds(Random.Range(0,2));

		StartCoroutine (_roaming_standing_shooting());
	}

	/// <summary>
	/// Chief cycle: pause 0 to 4 s, reset the pose and reload, run 0 to 1 s, then stand and shoot
	/// at the player for 5 to 7 s before repeating.
	/// </summary>
	IEnumerator _reload_and_shoot()   
	{
		if (Anim.GetBool ("IsDead")) {
			CanvasObject.SetActive(false);
			yield break;
		}
		yield return new WaitForSeconds(Random.Range(0,5));

		defaultAnim();
		Anim.SetBool("IsShoot", false);
		Anim.SetTrigger("ReloadTrg");
		yield return new WaitForSeconds(1f);

		runing();
		print ("running CHIEF");
		Anim.SetBool("IsShoot", false);
		yield return new WaitForSeconds(Random.Range(0,2));
		
		CurrentBehave = Behave.AIMING_PLAYER;
		print ("stoped and shooting CHIEF");
		stoped();
		Anim.SetBool ("IsShoot", true);
		yield return new WaitForSeconds(Random.Range(5,8));
		
		print ("END");
		CurrentBehave = Behave.AIMING_RANDOM;
		StartCoroutine (_reload_and_shoot());
	}

	public void aiming () {

		if (Anim.GetBool ("IsDead")) {
			CanvasObject.SetActive(false);
			return;
		}
		// Both axes follow one sine: horizontal swings between -aimingX and +aimingX, and (sin +
		// 1) / 2 maps vertical onto 0 to aimingY.
		valueAimX = Mathf.Sin(Time.time) * aimingX;
		valueAimY = (Mathf.Sin(Time.time) + 1) / 2 * aimingY;
		Anim.SetFloat("VerAimAngle", valueAimY); //Setting float values
		Anim.SetFloat("HorAimAngle", valueAimX);
    }

	public void aimingToPlayer () {

		if (Anim.GetBool ("IsDead")) {
			CanvasObject.SetActive(false);
			return;
		}

						Vector3 targetDir = player.transform.position - transform.position; // GameObject I want to aim at 

						Vector3 flatDir = new Vector3 (targetDir.x, 0, targetDir.z);
						// Pitch is the angle above the horizontal, so a player 10 units higher and
						// 10 units away gives 45 degrees.
						Anim.SetFloat ("VerAimAngle", Mathf.Atan2 (targetDir.y, flatDir.magnitude) * Mathf.Rad2Deg);
						// Yaw is measured about the world up axis from this enemy's facing to the
						// flattened direction.
						Anim.SetFloat ("HorAimAngle", Vector3.SignedAngle (transform.forward, flatDir, Vector3.up));
						targetDir.y = 0;
						Quaternion targetRotation = Quaternion.LookRotation (targetDir);       // Creates a quaternion (rotation) based on looking down the vector from the player to the enemy.
						// The body turns only on the flat plane, closing a deltaTime times 10
						// share of the gap each frame.
						transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * 10);
				}
	
	public void defaultAnim () {
		if (Anim.GetBool ("IsDead")) {
			CanvasObject.SetActive(false);
			return;
		}
		// Only this pose method tolerates a missing Controller; the others call it directly.
		if (Controller != null) {
						Controller.Stop ();
				}

		// Lerp clamps its factor, so once Time.time reaches 1 second this writes 0 straight away.
		Anim.SetFloat("VerAimAngle", Mathf.Lerp (valueAimY, 0, Time.time)); //Setting and lerping values
		Anim.SetFloat("HorAimAngle", Mathf.Lerp (valueAimX, 0, Time.time));
		Anim.SetFloat("Vertical", 0f);
		Anim.SetFloat("Horizontal", 0f);
		Anim.SetFloat("InputMagnitude", 0f);
		Anim.SetBool("IsShoot", false);
		Anim.SetFloat("StandingPose", 0f);
		Anim.SetBool("IsReload", false);
	}

	public void stoped (){
		if (Anim.GetBool ("IsDead")) {
			CanvasObject.SetActive(false);
			return;
		}
		Controller.Stop ();
		Anim.SetFloat("VerAimAngle", Mathf.Lerp (valueAimY, 0, Time.time));
		Anim.SetFloat("HorAimAngle", Mathf.Lerp (valueAimX, 0, Time.time));
		Anim.SetFloat("Vertical", 0f);
		Anim.SetFloat("Horizontal", 0f);
		// The pose methods set InputMagnitude to 0, 0.5 or 1 for default, stopped and moving.
		Anim.SetFloat("InputMagnitude", 0.5f);
		Anim.SetBool("IsShoot", false);
		Anim.SetBool("IsStopRU", true);
		Anim.SetBool("IsStopLU", true);
	}

	public void standing (){
		if (Anim.GetBool ("IsDead")) {
			CanvasObject.SetActive(false);
			return;
		}
		Controller.Stop ();
		Anim.SetFloat("VerAimAngle", Mathf.Lerp (valueAimY, 0, Time.time));
		Anim.SetFloat("HorAimAngle", Mathf.Lerp (valueAimX, 0, Time.time));
		Anim.SetFloat("Vertical", 0f);
		Anim.SetFloat("Horizontal", 0f);
		Anim.SetFloat("InputMagnitude", 0.5f);
		Anim.SetBool("IsShoot", false);
		Anim.SetBool("IsStopRU", true);
		Anim.SetBool("IsStopLU", true);

		if (randomStanding) {
						// StandingAnim must be non-empty and indexOfStandingAnim within it; the
						// random pick covers indexes 0 to Length - 1.
						Anim.SetFloat ("StandingPose", StandingAnim [Random.Range (0, StandingAnim.Length)]);
				} else {
						Anim.SetFloat ("StandingPose", StandingAnim [indexOfStandingAnim]);
				}
	}

	public void runing (){
		if (Anim.GetBool ("IsDead")) {
			CanvasObject.SetActive(false);
			return;
		}
		Controller.StartMove ();
		Controller.ChangeSpeed (runSpeed);
		Anim.SetFloat("Vertical", _runSpeedAnim); //Setting float values
		Anim.SetFloat("Horizontal", 0f);
		Anim.SetFloat("InputMagnitude", 1f);
		Anim.SetFloat("StandingPose", 0f);
		Anim.SetBool("IsStopRU", false);
		Anim.SetBool("IsStopLU", false);
	}

	public void walking () {
		if (Anim.GetBool ("IsDead")) {
			CanvasObject.SetActive(false);
			return;
		}
		Controller.StartMove ();
		Controller.ChangeSpeed (walkSpeed);
		Anim.SetFloat("Vertical", _walkSpeedAnim); //Setting float values
		Anim.SetFloat("Horizontal", 0f);
		Anim.SetFloat("InputMagnitude", 1f);
		Anim.SetFloat("StandingPose", 0f);
		Anim.SetBool("IsStopRU", false);
		Anim.SetBool("IsStopLU", false);
	}

	public void damageHit (float dmg) {

		if (Anim.GetBool ("IsDead")) {
			return;
		}
		Anim.SetTrigger ("HitTrg");
		Health -= dmg;
		HealthBar.fillAmount = Health/100;
        
		// Each alerted enemy, this one included, clears its own canAlertOther, so later hits on
		// any of them don't broadcast again.
		if (canAlertOther) {
						SniperEnemies[] list = FindObjectsOfType<SniperEnemies> ();
            
						foreach (SniperEnemies obj in list) {
								obj.getAlert ();
						}
				}
		// The check is strictly below zero: from 100, ten hits of 10 leave 0 health and alive, and
		// the eleventh kills.
		if (Health < 0) {
			Health = 0;
			HealthBar.fillAmount = 0;
			Dead();
		}
	}

	public void Dead () {

		// IsDead is set only after these calls, since every pose method returns early once it is
		// on.
		defaultAnim ();
		Controller.Stop ();
		StopAllCoroutines ();

		GamePlayController gpController = FindObjectOfType<GamePlayController> ();

		// Score and cash are added either way; only the enemy whose name matches the stored target
		// also reports it.
		if (PlayerPrefs.GetString ("GPTarget") == MyName) {
			gpController.getTarget (1);
			gpController.addScoreBonus(score, cashReward);
		} else {
			gpController.addScoreBonus(score, cashReward);
		}
		
		Anim.SetBool ("IsDead", true);
		// Commandors update no kill counters.
		switch (TypeOfEnemies) {
			case Enemies.Chief:
				GameConstants.setDailyChiefs(1);
				GameConstants.setGameChiefs();
				break;
			case Enemies.Commandor:
				break;
			case Enemies.Ranger:
				GameConstants.setDailyRangers(1);
				GameConstants.setGameRangers();
				break;
			case Enemies.Soldier:
				GameConstants.setDailySoldiers(1);
				GameConstants.setGameSoldiers();
				break;
		}

		// The body stays in the scene for 3 seconds so the death animation can play.
		Destroy (gameObject,3f);
	}

}
