/*
 * Drives an enemy that chases a target over a NavMesh, stops inside attack range, turns toward it
 * and shoots while a raycast toward the player reaches the player. Start scales damage and
 * detection range from PlayerPrefs and configures animation layers, looping and speeds. OnEnable
 * points the agent at the target whenever the component is switched on. Update chooses a moving or
 * static branch; both share the raycast step, which calls Attack or BeReadyToAttack and works
 * through the readyFire flag. A moving enemy that loses range or path hands control to
 * EnemyPatrolAI through BackToPatrol.
 */
using UnityEngine;
using System.Collections;
public class RobotAI : MonoBehaviour {
	private Vector3 targetDir;
	public NavMeshAgent navAgent;
	public GameObject target;
	public AnimationClip runAnim;
	public AnimationClip attackAnim;
	public AnimationClip fireReadyAnim;
	public AnimationClip DeathAnim;
	public AnimationClip idleAnim;
	
	public AnimationClip aimStandingAnim;
	
	public float runningStartingDistance = 50;
	public float attackDist = 20;
	public float runningSpeed = 5;
	private bool readyFire = false;
	public bool isMovingEnemy = false;
	public bool isStaticEnemy = false;
	
	public GameObject muzzleFlash;
	public AudioClip gunFire;
	public bool allowGunFire = true;
	public float rayCastHeightY = 0.3f;
	
	public Transform targetPlayer;

	public float takeHealth = 1.0f;
	
	public GameObject heroOnscreenBlood;
	
	public float repeatFireSoundTimer = 1.0f;

	
	public void  Start () {
		// The upgrade flag is stored as the string "True"; with it, damage per hit halves, e.g.
		// 1.0 becomes 0.5.
		if (PlayerPrefs.GetString("isArmourUpgraded") == "True")
			takeHealth = takeHealth / 2;
			
		// Night vision divides the chase range by 1.3, so the default 50 becomes about 38.5.
		if (PlayerPrefs.GetString("isNightVision") == "True")
			runningStartingDistance = runningStartingDistance / 1.3f;

		// GameObject.Find returns null when no object is named "Player", and reading transform
		// then throws.
		targetPlayer = GameObject.Find("Player").transform;
		
		allowGunFire = true;
		
		// Make sure we have a navmesh agent attached to us on start
		navAgent = gameObject.GetComponent(typeof(NavMeshAgent)) as NavMeshAgent; // only if you use navigation
		
		// In the legacy Animation system, higher layers take weight first, so attack overrides run
		// and fire-ready overrides both.
		GetComponent<Animation>()[runAnim.name].layer = 1;
		GetComponent<Animation>()[attackAnim.name].layer = 2;
		
		if (fireReadyAnim)
		{
			GetComponent<Animation>()[fireReadyAnim.name].layer = 3;
			GetComponent<Animation>()[fireReadyAnim.name].speed = 0.6f;
			// ClampForever holds the last frame, keeping the aiming pose after the clip ends.
			GetComponent<Animation>()[fireReadyAnim.name].wrapMode = WrapMode.ClampForever;
		}
		
		// Set all animations to loop
		GetComponent<Animation>()[runAnim.name].wrapMode = WrapMode.Loop;
		GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Loop;
		GetComponent<Animation>()[idleAnim.name].wrapMode = WrapMode.Loop;
		
		// Speed 0 freezes this clip on its current frame, so it acts as a still pose.
		GetComponent<Animation>()[aimStandingAnim.name].speed = 0;
		
		GetComponent<Animation>()[attackAnim.name].speed = 0.7f;
		
		if (navAgent && isMovingEnemy)
		{
			navAgent.destination = target.transform.position;
			navAgent.stoppingDistance = attackDist;
			navAgent.speed = runningSpeed;
		}
		
	}
	
	/// <summary>
	/// OnEnable runs before Start and again each time the component is re-enabled, so a re-enabled
	/// enemy heads for the target's current position.
	/// </summary>
	public void OnEnable() {
		
		navAgent = gameObject.GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;
		
		if (navAgent && isMovingEnemy)
		{
			navAgent.destination = target.transform.position;
			navAgent.stoppingDistance = attackDist;
			navAgent.speed = runningSpeed;
		}
	}
	
	public void  Update () {
		
		if (isMovingEnemy)
		{
					// Chasing needs both a target inside runningStartingDistance and a computed
					// path; otherwise the enemy falls back to the patrol hand-off.
					if (Vector3.Distance(target.transform.position, transform.position) < runningStartingDistance && navAgent.hasPath)
					{
						if (Vector3.Distance(target.transform.position,transform.position) < attackDist)
						{
							// Stop when we are close enough
							navAgent.Stop(true);
							
							// Make sure we always face the player when attacking
							transform.rotation = Quaternion.Slerp(transform.rotation,
								Quaternion.LookRotation(target.transform.position - transform.position), Time.deltaTime * 9);
							// Zeroing pitch and roll keeps the turn to yaw only, so the body never
							// tilts toward a target above or below.
							transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
				
								if (readyFire == false && fireReadyAnim)
								{
									if (!GetComponent<Animation>().IsPlaying(runAnim.name))
									{
										GetComponent<Animation>().Play(fireReadyAnim.name, PlayMode.StopAll);
									}
								}
							
							
							// The ray starts rayCastHeightY above the pivot and aims at
							// targetPlayer, not at target, so the two may differ.
							targetDir = targetPlayer.position - transform.position;
							RaycastHit hit;
							if(Physics.Raycast(transform.position + new Vector3(0,rayCastHeightY,0), targetDir, out hit))
							{
								Vector3 incomingVec = hit.point - transform.position;
								Vector3 reflectVec = Vector3.Reflect(incomingVec, hit.normal);
								// Testing the root's tag lets a hit on any child collider of the
								// player count.
								if (hit.collider.gameObject.transform.root.gameObject.tag == "Player" && !GUIController.isMissionFailed && !GUIController.isPause)
								{
									// A new Attack coroutine starts in every frame the player is
									// visible.
									StartCoroutine(Attack());
									if (heroOnscreenBlood && !GUIController.isPause)
										heroOnscreenBlood.SetActive(true);
									else if (heroOnscreenBlood)
										heroOnscreenBlood.SetActive(false);
									
									// Damage is applied per frame, so at 60 frames per second with
									// takeHealth 0.5 it removes 30 from health.ai each second.
									if (!GUIController.gotTarget)
									{
										if (Time.timeScale > 0.5f)
											health.ai -= takeHealth;
									}
								}
								else
								{
									BeReadyToAttack();
									if (heroOnscreenBlood)
										heroOnscreenBlood.SetActive(false);
								}
							}
					
							
					
						}
						else
						{
							// Between attack range and chase range the destination is refreshed
							// every frame so the agent follows a moving target.
							navAgent.destination = target.transform.position;
							readyFire = false;
							GetComponent<Animation>().Play(runAnim.name, PlayMode.StopAll);
							navAgent.Resume();
						}
					}
					else
					{
						navAgent.Stop(true);
						if (fireReadyAnim)
							GetComponent<Animation>().Play(fireReadyAnim.name, PlayMode.StopAll);
						// This runs every frame while out of range, so several BackToPatrol
						// coroutines can be waiting at once.
						StartCoroutine(BackToPatrol());
					}
			
		}
		else 
		{
			// An enemy with neither flag set does nothing in Update.
			if (isStaticEnemy)
			{
							// Make sure we always face the player when attacking
							transform.rotation = Quaternion.Slerp(transform.rotation,
								Quaternion.LookRotation(target.transform.position - transform.position), Time.deltaTime * 9);
							transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
				
								if (readyFire == false && fireReadyAnim)
								{
									GetComponent<Animation>().Play(fireReadyAnim.name, PlayMode.StopAll);
									
								}
				
					if (navAgent)
						navAgent.Stop(true);
					targetDir = targetPlayer.position - transform.position;
					RaycastHit hit;
					if(Physics.Raycast(transform.position + new Vector3(0,rayCastHeightY,0), targetDir, out hit))
					{
						Vector3 incomingVec = hit.point - transform.position;
						Vector3 reflectVec = Vector3.Reflect(incomingVec, hit.normal);
						// Unlike the moving branch, only the hit collider's own tag is checked.
						if (hit.collider.tag == "Player" && !GUIController.isMissionFailed && !GUIController.isPause)
						{
							StartCoroutine(Attack());
							if (heroOnscreenBlood && !GUIController.isPause)
								heroOnscreenBlood.SetActive(true);
							else if (heroOnscreenBlood)
								heroOnscreenBlood.SetActive(false);
							
							if (!GUIController.gotTarget)
							{
								if (Time.timeScale > 0.5f)
									health.ai -= takeHealth;
							}
						}
						else
						{
							BeReadyToAttack();
							if (heroOnscreenBlood)
								heroOnscreenBlood.SetActive(false);
						}
					}
			}
		}
	}
	
	public IEnumerator Attack ()
	{
		readyFire = true;
		
		yield return new WaitForSeconds(0.5f);
		
		if (muzzleFlash)
		{
			muzzleFlash.SetActive (true);
		}
		// BeReadyToAttack clears readyFire, so a clear during the half-second wait skips the
		// attack clip.
		if (readyFire == true)
		{
			GetComponent<Animation>().Play(attackAnim.name, PlayMode.StopAll);
		}
		if (gunFire && allowGunFire)
		{
			allowGunFire = false;
			// Invoke calls allowGunFireTrue by its name, so renaming that method silently breaks
			// the sound throttle.
			Invoke("allowGunFireTrue", repeatFireSoundTimer);
			if (PlayerPrefs.GetString("SoundOn") == "True")
				GetComponent<AudioSource>().PlayOneShot(gunFire, 0.5f);
		}
	}
	
	public IEnumerator BackToPatrol()
	{
		// After five seconds the patrol script takes over; it must be on the same object, or the
		// cast result is null.
		yield return new WaitForSeconds (5);
		((EnemyPatrolAI)gameObject.GetComponent(typeof(EnemyPatrolAI))).enabled=true;
		((RobotAI)gameObject.GetComponent(typeof(RobotAI))).enabled=false;
	}
	
	public void BeReadyToAttack()
	{
		readyFire = false;
		if ( fireReadyAnim )
			GetComponent<Animation>().Play(fireReadyAnim.name, PlayMode.StopAll);
		else
			GetComponent<Animation>().Play(aimStandingAnim.name, PlayMode.StopAll);
	}
	
	public void allowGunFireTrue()
	{
		allowGunFire = true;
	}
}
