/*
 * Drives a NavMesh-based non-player character whose behaviour comes from the type chosen in the
 * Inspector. OnEnable caches an audio source and the player, then sets the starting animator state
 * for that type, and Update runs a per-type movement step each frame until death. StartIdle,
 * StartWalking and StartRunning write the CombatType and IdleType/WalkType/RunType floats when the
 * CombatMode bool is on, and otherwise the MeleeType float and Melee bool. Wandering types loop
 * through the StartMove and move coroutines toward random reachable NavMesh points. Damage lowers
 * Health and pushes most types into Run behaviour, and at zero or below the character is swapped
 * for a ragdoll posed like it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class CharacterAnimationsController : MonoBehaviour
{

	public bool CanFollowThePlayer;
	/// <summary>
	/// Countdown for re-aiming a following hostage at the player. It starts at 0, so the first
	/// follow frame sets a destination at once, and after that every 0.5 s.
	/// </summary>
	float FollowUpTime;
	public float Health = 40;
	public GameObject PlayerObj;
	public UnityEngine.AI.NavMeshAgent navMeshAgent;
	public Animator char_Animator;
	/// <summary>
	/// Only read in this class, so it keeps its default 0 and every IdleType/WalkType/RunType value
	/// written from it is 0.
	/// </summary>
	int ShootTypeIndex;

	public enum TalkingType
	{
		ManTalking_1,
		ManTaking_2,
		FemaleTalking_1,
		FemaleTalking_2
	};

	public enum typeOfChar
	{
		Clown,
		Innocent,
		CoasterCar,
		Runner,
		Clown_Level2,
		Clown_Level3,
		WalkingPeople,
		Run,
		Talking,
		TiedUp,
	};

	public TalkingType talkingType;
	public typeOfChar type;
    /// <summary>
    /// Indexed by (int)talkingType, so the order must match the TalkingType members. The enum
    /// member names themselves are never used to look up a hash.
    /// </summary>
    int[] TalkingAnim = { Animator.StringToHash("ManTalking_1"),
                          Animator.StringToHash("ManTalking_2"),
                          Animator.StringToHash("FemaleTalking_1"),
                          Animator.StringToHash("FemaleTalking_2") };

    int tiedUp = Animator.StringToHash("hostage");
    int ClappingAnim = Animator.StringToHash("Clapping");
    public Transform UpperBody;
	public Transform Target;

	/// <summary>
	/// Trigger names; TakeDamage fires one at random when a tied-up character is hit.
	/// </summary>
	public string[] HittingStrings= new string[] {"Hit", "Hit_1", "Hit_2", "Hit_3"};

	public float speed = 5f;
	public float walkSpeed = 2f;
	public bool RunnnerRun = false;
    AudioSource audioSouce;
    public AudioClip DontShotSound;
    public AudioClip DeadSound;
    float nextCheck;
    /// <summary>
    /// The first random offset in move uses 20. move then sets this to 15, so every later pick for
    /// this instance uses 15.
    /// </summary>
    float wanderRange = 20f;
    float meleSpeed;
    UnityEngine.AI.NavMeshHit navHit;
    Vector3 wanderTarget;
    /// <summary>
    /// A fleeing Runner picks a new flee point only after Time.time passes this value.
    /// </summary>
    float nextTurnTime = 3f;

    [Header("Run From Target With Offset")]
    public float multiplyBy;

    float NextTimeToWalk=5f;
    float DistanceLeft;

    public bool isAttacked;
    public float stayTime=5f;
    UnityEngine.AI.NavMeshPath path;
    /// <summary>
    /// Set by StartMove once a destination is handed to the agent, and cleared by ExecuteBehviour
    /// on arrival. Clearing it is what lets the patrol loop continue.
    /// </summary>
    bool isWalking=true;
    Vector3 currTarget;
    /// <summary>
    /// Handshake flag: move sets it after calling SetDestination, while StartMove resets it and
    /// polls it.
    /// </summary>
    bool WaitForPathToSet;
    int HitCount;
    bool isDead;
    int hitIndex;
    public float PatrolDelay = 2f;
    public GameObject deadReplacement;
    GameObject deadRagdoll;
    RemoveBody RemoveBodyComponent;

    Vector3 attackerPos2;
    Vector3 attackDir2;
    private LayerMask raymask = 0;

    Transform myTransform;
    private void OnEnable()
	{
        // Adds a source only when none is cached, so re-enabling the object does not stack
        // AudioSource components.
        if (!audioSouce)
            audioSouce = this.gameObject.AddComponent<AudioSource>();
        myTransform = transform;

        if (PlayerObj == null)
        {
            PlayerObj = GameObject.FindWithTag("Player");
        }

        // Needs char_Animator and navMeshAgent assigned, and Target for the Clown and Clown_Level3
        // types.
        SetInitailReferences();
        RunnnerRun = false;
        DistanceLeft = navMeshAgent.stoppingDistance + 0.5f;
	}

	void Update()
    {
        if (!isDead)
            ExecuteBehviour();
	}

	void SetInitailReferences()
	{
		switch (type)
		{
		case typeOfChar.Clown:
                char_Animator.SetBool("CombatMode", true);
                StartRunning(2f);
                // The destination is set once here. Each frame, MoveTowardsTarget then switches
                // between run and idle by the remaining distance.
                navMeshAgent.SetDestination(Target.position);
                break;
            case typeOfChar.Innocent:
                StartIdle(0);
            break;
		case typeOfChar.CoasterCar:
				ThisAnimation("laughing", true);
				break;
		case typeOfChar.Runner:
                StartIdle(0);
            break;
		case typeOfChar.Clown_Level2:
				char_Animator.SetBool("CombatMode", true);
				StartIdle(3f);
                // Shooting sets CombatType to 3. Two seconds later, Invoke calls DisableShooting
                // by name, which sets it back to 0 and starts laughing.
                char_Animator.SetFloat("ShootType", 3f);
                Shooting();
				Invoke("DisableShooting",2F);
            break;
		case typeOfChar.Clown_Level3:
                char_Animator.SetBool("CombatMode", true);
                StartRunning(2f);
                navMeshAgent.SetDestination(Target.position);
                break;
            case typeOfChar.WalkingPeople:
                char_Animator.SetBool("Melee", true);
                StartWalking(0f);
                // Starts the endless patrol loop. Run passes 1 to MeleeType instead of 0 for a
                // faster blend.
                StartCoroutine(StartMove());
                break;
            case typeOfChar.Run:
                char_Animator.SetBool("Melee", true);
                StartWalking(1f);
                StartCoroutine(StartMove());
                break;
            case typeOfChar.Talking:
                    char_Animator.SetBool(TalkingAnim [(int)talkingType], true);
		        break;
            case typeOfChar.TiedUp: 
                    char_Animator.SetBool(tiedUp, true);
                break;
        }
	}

	void ExecuteBehviour()
	{
		// isAttacked is never cleared in this class, so once flagged, any type is forced into Run
		// behaviour on every frame from then on.
		if(isAttacked)
		{
            char_Animator.SetBool(TalkingAnim [(int)talkingType], false);
            type = typeOfChar.Run;
            char_Animator.SetBool("Melee", true);
        }
        switch (type)
		{
		case typeOfChar.Clown:
			MoveTowardsTarget();
			break;
		case typeOfChar.Innocent:
			break;
		case typeOfChar.CoasterCar:
			break;
		case typeOfChar.Runner:
                // Stays inert until TakeDamage sets RunnnerRun. Because RunFrom pushes
                // nextTurnTime 5 s ahead, a new flee point is picked at most every 5 s.
                if (RunnnerRun && Time.time > nextTurnTime)
                {
                    StartRunning(2f);
                    RunFrom();
                }
                break;
		case typeOfChar.Clown_Level2:
			break;
		case typeOfChar.Clown_Level3:
			StopBeforeReachedCar ();
			break;
		case typeOfChar.WalkingPeople:
                // Speed eases toward 1 at 2 units per second, so a standing walker reaches full
                // speed in about 0.5 s. Near the goal it eases back to 0 while a high acceleration
                // of 60 brakes the agent quickly.
                if (navMeshAgent.remainingDistance > 0.5f)
                {
                    meleSpeed = Mathf.MoveTowards(meleSpeed, 1f, Time.deltaTime * 2f);
                    StartWalking(0f);
                    navMeshAgent.acceleration = 5.0f;
                    navMeshAgent.speed = meleSpeed;
                    navMeshAgent.isStopped = false;
                }
                else
                {
                    meleSpeed = Mathf.MoveTowards(meleSpeed, 0f, Time.deltaTime * 2f);
                    StartIdle(meleSpeed);
                    navMeshAgent.acceleration = 60f;
                    navMeshAgent.speed = 0f;
                    navMeshAgent.isStopped = true;
                    // Releases StartMove's second wait loop, which then waits PatrolDelay and
                    // starts a new wander cycle.
                    isWalking = false;
                }
                break;
		case typeOfChar.Run:
                if (navMeshAgent.remainingDistance > 0.5f)
                {
                    // Same as the walking branch but eases toward 2. From standstill that takes
                    // about 1 s at 2 units per second.
                    meleSpeed = Mathf.MoveTowards(meleSpeed, 2f, Time.deltaTime * 2f);
                    StartWalking(1f);
                    navMeshAgent.acceleration = 5.0f;
                    navMeshAgent.speed = meleSpeed;
                    navMeshAgent.isStopped = false;
                }
                else
                {
                    meleSpeed = Mathf.MoveTowards(meleSpeed, 0f, Time.deltaTime * 2f);
                    StartIdle(meleSpeed);
                    navMeshAgent.acceleration = 60f;
                    navMeshAgent.speed = 0f;
                    navMeshAgent.isStopped = true;
                    isWalking = false;
                }
                break;
            case typeOfChar.TiedUp:
                // A tied-up character does nothing until SetFolllowThePlayer enables following. It
                // then re-targets the player's current position twice a second and runs or idles
                // toward it.
                if (CanFollowThePlayer)
                {

                    FollowUpTime -= Time.deltaTime;
                    if (FollowUpTime <= 0)
                    {
                        FollowUpTime = .5f;
                        if (PlayerObj != null)
                        {
                            navMeshAgent.SetDestination(PlayerObj.transform.position);
                        }
                    }

                    MoveTowardsTarget();
                }
                break;
		}
	}

    /// <summary>
    /// Clears the hostage pose and turns on the follow branch. The type stays TiedUp.
    /// </summary>
    public void SetFolllowThePlayer()
    {
        char_Animator.SetBool(tiedUp, false);
        CanFollowThePlayer = true;
    }

    /// <summary>
    /// StopAllCoroutines also ends any patrol loop before the clapping pose is set.
    /// </summary>
    public void HostageClapping()
    {
        char_Animator.SetBool(tiedUp, false);
        StopAllCoroutines();
        char_Animator.SetBool(ClappingAnim, true);
    }

	/// <summary>
	/// Reached only through the Invoke in SetInitailReferences.
	/// </summary>
	void DisableShooting()
	{
        char_Animator.SetFloat ("CombatType", 0);
		ThisAnimation ("laughing", true);
	}

	void ThisAnimation(string AnimName, bool isEnable)
	{
		char_Animator.SetBool (AnimName, isEnable);
	}

    /// <summary>
    /// Picks a point inside a sphere of radius wanderRange around center and snaps it to the
    /// NavMesh within range. On failure it returns false and hands back center unchanged.
    /// </summary>
    bool RandomWanderTarget(Vector3 center, float range, out Vector3 result)
    {
        Vector3 randomPoint = center + UnityEngine.Random.insideUnitSphere * wanderRange;
        if (UnityEngine.AI.NavMesh.SamplePosition(randomPoint, out navHit, range, UnityEngine.AI.NavMesh.AllAreas))
        {
            result = navHit.position;
            return true;
        }
        result = center;
        return false;
    }

    /// <summary>
    /// One patrol cycle: wait 1 s and launch move. Next, poll every 0.2 s until move has set a
    /// destination, then until ExecuteBehviour reports arrival. Finally wait PatrolDelay and start
    /// a fresh copy of itself. StopAllCoroutines in Dead or HostageClapping ends the chain.
    /// </summary>
    private IEnumerator StartMove()
    {
        yield return new WaitForSeconds(1f);
        WaitForPathToSet = false;
        StartCoroutine(move());

        while (!WaitForPathToSet)
        {
            yield return new WaitForSeconds(.2f);
        }
        isWalking = true;
        while (isWalking)
        {
            yield return new WaitForSeconds(.2f);
        }
        yield return new WaitForSeconds(PatrolDelay);
        StartCoroutine(StartMove());
    }

    /// <summary>
    /// Tries one random point per frame around the current position, computing a path into the
    /// shared path object each time. It stops once that path's status is PathComplete, then waits
    /// stayTime and sends the agent there.
    /// </summary>
    IEnumerator move()
    {
        path = new UnityEngine.AI.NavMeshPath();
        UnityEngine.AI.NavMeshHit hit;
        do { 
            Vector3 randomDirection = Random.insideUnitSphere * wanderRange;

            wanderRange = 15;
            randomDirection += transform.position;
            if (UnityEngine.AI.NavMesh.SamplePosition(randomDirection, out hit, wanderRange, UnityEngine.AI.NavMesh.AllAreas))
            {
                if (UnityEngine.AI.NavMesh.CalculatePath(transform.position, hit.position, UnityEngine.AI.NavMesh.AllAreas, path))
                {
                    if (hit.position.x == Mathf.Infinity)
                    {
                       
                        yield return null;
                    }
                }
            }
            yield return null;
        } while (path.status != UnityEngine.AI.NavMeshPathStatus.PathComplete);
        currTarget = hit.position;
        if (currTarget.x != Mathf.Infinity)
        {
            // A Run character does not pause before moving. The assignment also leaves stayTime at
            // 0 for the rest of this instance's life.
            if (type == typeOfChar.Run)
                stayTime = 0;
            yield return new WaitForSeconds(stayTime);
            navMeshAgent.SetDestination(currTarget);
            WaitForPathToSet = true;
        }
        StopCoroutine(move());
    }

    public void BatEventActive()
    {
        print("Bat Left Active");
    }

    public void BatEventDisactive()
    {
        print("Bat Left DisActive");
    }

    /// <summary>
    /// Briefly turns the transform away from Target to borrow its forward vector, then restores
    /// position and rotation before setting the destination. Example: self at the origin, Target at
    /// (0,0,5), multiplyBy 10 gives a sample at (0,0,-10).
    /// </summary>
    public void RunFrom()
    {
        Vector3 startPosition = transform.position;
        Quaternion startRotation = transform.rotation;
        transform.rotation = Quaternion.LookRotation(transform.position - Target.transform.position);
        Vector3 pos = transform.position + transform.forward * multiplyBy;
        UnityEngine.AI.NavMeshHit hit;
        // The area mask is a single bit, 1 shifted by the index of the Default area. The sample
        // searches within 20 units.
        UnityEngine.AI.NavMesh.SamplePosition(pos, out hit, 20, 1<<UnityEngine.AI.NavMesh.GetNavMeshLayerFromName("Default"));
        nextTurnTime = Time.time + 5f;
        transform.position = startPosition;
        transform.rotation = startRotation;
        navMeshAgent.SetDestination(hit.position);
    }

    /// <summary>
    /// Clown_Level3 runs while more than 1 unit of path remains and otherwise idles with the agent
    /// stopped.
    /// </summary>
    void StopBeforeReachedCar()
    {
        if (navMeshAgent.remainingDistance > 1.0f)
        {
            // case non stop
            navMeshAgent.isStopped = false;
            StartRunning(2f);

        }
        else if (navMeshAgent.remainingDistance <= 1.0f)
        {
            //case stop
            StartIdle(0f);
            navMeshAgent.isStopped = true;
            print("stop");
        }
    }

    void MoveTowardsTarget()
    {

        // Example: with stoppingDistance 1, the character runs at speed 2.5 while more than 1.5
        // units remain and stops below that.
        if (navMeshAgent.remainingDistance > navMeshAgent.stoppingDistance + 0.5f)
        {
            StartRunning(2f);
            navMeshAgent.acceleration = 5.0f;
            navMeshAgent.speed = 2.5f;
            navMeshAgent.isStopped = false;
        }
        else if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance + 0.5f)
        {
            StartIdle(0f);
            navMeshAgent.acceleration = 60f;
            navMeshAgent.speed = 0;
            navMeshAgent.isStopped = true;
        }
    }

	void LookRot()
	{
		// The y component is zeroed so the upper body only yaws. The lerp factor of deltaTime
		// times 2 makes the turn gradual.
		Vector3 lookRotation = Target.position - UpperBody.transform.position;
		lookRotation.y = 0;
		Quaternion rotations = Quaternion.LookRotation(lookRotation);
		UpperBody.transform.rotation = Quaternion.Lerp (UpperBody.transform.rotation, rotations, Time.deltaTime * 2);
	}

	/// <summary>
	/// Reacts to the hit first, then subtracts damage. isDead blocks any reaction after death.
	/// </summary>
	public void TakeDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion)
	{
        print("People hit by something");
		if (isDead)
			return;

		if (DontShotSound != null)
		{
            audioSouce.PlayOneShot(DontShotSound);
		}
		// A Runner hit for the first time starts fleeing. Other non-hostages are flagged as
		// attacked. A hit hostage instead leaves its pose and switches to Run directly.
        if(RunnnerRun==false&&type==typeOfChar.Runner)
        {
            // nextTurnTime is still its initial 3 here, so fleeing starts 3 s after the first hit.
            // For example, a hit at 10 s starts the flight once Time.time passes 13.
            nextTurnTime = nextTurnTime + Time.time;
            RunnnerRun = true;
        }
		else if(type!=typeOfChar.TiedUp)
            isAttacked=true;
        else
        {
            char_Animator.SetBool(tiedUp, false);
            type = typeOfChar.Run;
            if (HittingStrings != null && HittingStrings.Count() > 0)
            {                
                hitIndex = Random.Range(0, HittingStrings.Count());
                char_Animator.SetTrigger(HittingStrings[hitIndex]);
            }
        }
            
		// With the default Health of 40 and hits of 15, Health goes 25, then 10, then -5, and the
		// third hit calls Dead.
		Health -= damage;
		if(Health <= 0 && !isDead)
		{
			if (DeadSound != null)
			{
				audioSouce.PlayOneShot(DeadSound);
			}
            Dead();
		}
	}

    /// <summary>
    /// Unlike the full overload, this has no Runner or hostage branch: a tied-up character only
    /// loses health and keeps its pose.
    /// </summary>
    public void TakeDamage(float damage)
    {
        if (isDead)
            return;

        if (DontShotSound != null)
        {
            audioSouce.PlayOneShot(DontShotSound);
        }
        if (type != typeOfChar.TiedUp)
            isAttacked = true;
        
        Health -= damage;
        if (Health <= 0 && !isDead)
        {
            if (DeadSound != null)
            {
                audioSouce.PlayOneShot(DeadSound);
            }
            
            Dead();
        }
    }

	/// <summary>
	/// isDead stops Update's behaviour and further damage. Disabling the collider and stopping
	/// coroutines ends hits and patrols. The animator is disabled to freeze the pose before the
	/// ragdoll copies it. Expects a CapsuleCollider on this object.
	/// </summary>
	public void Dead()
    {
        navMeshAgent.isStopped = true;
        isDead = true;
        GetComponent<CapsuleCollider>().enabled = false;
        StopAllCoroutines();
        char_Animator.enabled = false;
        RagdollInstantiate();
    }

    public void StartWalking(float currentSpeed)
    {
        // In combat mode, CombatType 1 selects walking. Otherwise the speed value drives the
        // MeleeType blend, and Melee is switched on.
        if (char_Animator.GetBool("CombatMode"))
        {
            char_Animator.SetFloat("CombatType", 1);
            char_Animator.SetFloat("WalkType", ShootTypeIndex);
        }
        else
        {
            char_Animator.SetFloat("MeleeType", currentSpeed);
            if (!char_Animator.GetBool("Melee"))
            {
                char_Animator.SetBool("Melee", true);
            }
        }
    }

    public void StartRunning(float currentSpeed)
    {
        if (char_Animator.GetBool("CombatMode"))
        {
            // CombatType 2 selects running, the combat counterpart of StartWalking's 1.
            char_Animator.SetFloat("CombatType", 2);
            char_Animator.SetFloat("RunType", ShootTypeIndex);
        }
        else
        {
            char_Animator.SetFloat("MeleeType", currentSpeed);
            if (!char_Animator.GetBool("Melee"))
            {
                char_Animator.SetBool("Melee", true);
            }            
        }
    }

    public void StartIdle(float currentSpeed)
    {
        if (char_Animator.GetBool("CombatMode"))
        {
            // Writes only values that differ from the current ones and resets the Evading trigger
            // when leaving a moving state. Outside combat mode it turns Melee off, which the next
            // StartWalking call turns back on.
            if (char_Animator.GetFloat("CombatType") != 0)
            {
                char_Animator.SetFloat("CombatType", 0f);
                char_Animator.ResetTrigger("Evading");
            }
            if (char_Animator.GetFloat("IdleType") != ShootTypeIndex)
            {
                char_Animator.SetFloat("IdleType", ShootTypeIndex);
            }
        }
        else
        {
            if (char_Animator.GetFloat("MeleeType") != currentSpeed)
            {
                char_Animator.SetFloat("MeleeType", currentSpeed);
            }
            if (char_Animator.GetBool("Melee"))
            {
                char_Animator.SetBool("Melee", false);
                char_Animator.ResetTrigger("Evading");
            }
        }
    }

    /// <summary>
    /// CombatType 3 is the shooting state, and DisableShooting returns it to 0.
    /// </summary>
    public void Shooting()
    {
        if (char_Animator.GetFloat("CombatType") != 3)
        {
            char_Animator.SetFloat("CombatType", 3);
        }
    }

    void RagdollInstantiate()
    {
        // Without a deadReplacement, the character stays in place with its animator frozen.
        if (deadReplacement != null)
        {
            deadRagdoll = Instantiate(deadReplacement, transform.position, transform.rotation);
            RemoveBodyComponent = deadRagdoll.GetComponent<RemoveBody>();
            // Poses the ragdoll's bones like the frozen character before this object is destroyed.
            CopyTransformsRecurse(transform, deadRagdoll.transform);
            RaycastHit RaycastHits;

            // An impulse of 50 times the attack direction is applied only when the cast hits a
            // rigidbody and that direction has a nonzero x.
            if (Physics.SphereCast(attackerPos2, .2f, attackDir2, out RaycastHits, 750.0f, raymask) && RaycastHits.rigidbody && attackDir2.x != 0)
            {
                Debug.Log("You are in Physics SphareCast part");
                RaycastHits.rigidbody.AddForce(attackDir2 * 50, ForceMode.Impulse);
            }
            else
            {
                Debug.Log("You are in Else part");
            }
            if (RemoveBodyComponent)
                RemoveBodyComponent.enabled = true;


            Destroy(transform.gameObject);
        }
    }

    /// <summary>
    /// Walks the destination hierarchy and matches each child by name among the source's direct
    /// children. Unmatched children keep their prefab pose. Objects are activated when their source
    /// is active but are never deactivated.
    /// </summary>
    public void CopyTransformsRecurse(Transform src, Transform dst)
    {
        dst.position = src.position;
        dst.rotation = src.rotation;

        if (src.gameObject.activeSelf)
        {
            dst.gameObject.SetActive(true);
        }

        foreach (Transform child in dst)
        {
            var curSrc = src.Find(child.name);
            if (curSrc)
            {
                CopyTransformsRecurse(curSrc, child);
            }
        }
    }
}
