/*
 * Runs one enemy NPC: a NavMeshAgent moves it, the Animator float "State_ID" blends its pose, and
 * a raycast from pointRayCast decides whether a shot lands on the player. While the enemy is
 * alive, Update first freezes it during a hit-reaction animation, then fires on the fireRate timer
 * if canFire is set, and then picks a movement helper (doIdle, doWalkNormal, doRun, RunCustom or
 * doFire) from BasicBehavior, Alerted and AlertMotions. Those helpers set the agent's speed and
 * turn canFire on or off, so the firing block acts on the choice made in the previous frame.
 * Alerting comes through CanAlert, and getDamage ends the flow by granting score, calling Die and
 * scheduling destruction.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.AI;
using Greyman;

public class ShipEnemy : MonoBehaviour
{
    /// <summary>
    /// The first ShipEnemy to run Awake claims this. Later enemies leave it pointing at that first
    /// one until it is destroyed.
    /// </summary>
    public static ShipEnemy Instance;
    Animator Anim;

    NavMeshAgent Agent;

    /// <summary>
    /// WALKER runs the patrol-and-alert state machine in Update. Any other value uses only the
    /// FOLLOWER branch, where the enemy stands idle until alerted.
    /// </summary>
    public enum Movement{IDLE,WALKER,OTHER};
    public Movement BasicBehavior=Movement.IDLE;
    public enum StateOfEnemy { IDLE, IDLE_AIM, WALKING, RUNNING, CROUCHING, FIRING };

    /// <summary>
    /// When true, Awake schedules AlertNow. With the default 2.0, the enemy alerts itself two
    /// seconds after it spawns.
    /// </summary>
    public bool AlertDelayed = false;
    public float alertDelayedTime = 2.0f;

    public bool Alerted = false;
    public bool Dead = false;
    public enum AlertBehaviour{FOLLOWER,CROUCHER,CHANGE_POSITIONS,OTHER}
    /// <summary>
    /// FOLLOWER chases the player's position. In the WALKER branch, other values run to the agent's
    /// current destination and fire once within 0.2 units. CROUCHER only changes the firing pose to
    /// State_ID 4.
    /// </summary>
    public AlertBehaviour AlertMotions = AlertBehaviour.FOLLOWER;
	public bool isRoomEnemy;
    /// <summary>
    /// Both flags reach the Detector only through doDetect calls in Awake and setNormalState.
    /// canAlertOther is also read by CanAlert.
    /// </summary>
    public bool canDetectPlayer = true, canAlertOther = true;
    public GameObject Detector;
    public float DetectorRange;

    //For Walker //
    [Header("\t Walker && Runner")]
    public float walkSpeed = 2.0f;
    public float runSpeed = 2.0f;
    /// <summary>
    /// Seconds an enemy waits at a reached point before getNextPoint picks another. moveTime
    /// accumulates toward it.
    /// </summary>
    public float StayTime=3.0f;
    public float StayTimeAlert=2.0f;

    private float moveTime;
    /// <summary>
    /// State_ID value that doIdle blends toward. Walking and running use 2, standing fire uses 3
    /// and crouched fire uses 4.
    /// </summary>
    public int idleID = 0;


    //For Fire //
    public float FireDistance=5.0f;
    public float speedOfLook = 120.0f;


    //Routine
    public bool randomizePoints = false;
    /// <summary>
    /// Index into CurrentWaypoints of the current target. Start sends the agent there, so it must
    /// be below the waypoint count whenever waypoints exist.
    /// </summary>
    public int currentIndex = 0;


    public Transform[] Waypoints; //Scene Points
    [HideInInspector]
    public Vector3[] CurrentWaypoints;
    public Transform PlayerTaregt;
    public GameObject deadReplacement;

    Transform dead;
    LayerMask raymask = 8192;

    RemoveBody RemoveBodyComponent;
    [HideInInspector]
    public FPSRigidBodyWalker FPSWalker;

    Vector3 attackerPos2;
    Vector3 attackDir2;

    [Tooltip ("Should this NPC's body be removed after Body Stay Time?")]
    public bool removeBody;
    [Tooltip ("Determine if this object or parent should be removed on death. This is to allow for different hit detection collider types as children of NPC parent.")]
    public bool notParent;

    [Header("Texture")]
    public SkinnedMeshRenderer[] bodyMeshes;
    public bool  RandomTextures= true;
    public Texture[] Textures;
    public int selectedTexture;

    private int nextPoint;
    private float bodyForceTime;
    private Rigidbody bodyHitted;

    /// <summary>
    /// Target of the Invoke in Awake, which finds it by its string name.
    /// </summary>
    private void AlertNow()
    {
        CanAlert(true);
    }

    void Awake()
    {

        if (!Instance)
            Instance = this;

        if (AlertDelayed)
            Invoke("AlertNow", alertDelayedTime);
        
        // Waypoint positions are copied once, so moving the scene Transforms later does not change
        // the route. An enemy with no waypoints keeps its place.
        CurrentWaypoints= new Vector3[Waypoints.Length];

        for (int i = 0; i < Waypoints.Length; i++)
        {
            CurrentWaypoints[i] = Waypoints[i].position;
        }


        // Detector must be assigned and carry a HitPoint component. It receives the detection
        // range and both alert flags.
        Detector.GetComponent<HitPoint>().doDetect(DetectorRange, canDetectPlayer, canAlertOther); //SetUp Alert Radius & Laert States

        // The muzzle flash starts hidden and is shown only on frames where Update fires a shot.
        Muzzle.SetActive(false);

        // One texture index is rolled per enemy and applied to every body mesh. Assigning through
        // .material gives each renderer its own material instance, so other enemies keep their own
        // textures.
        if (RandomTextures && Textures.Length > 0)
        {
            selectedTexture = Random.Range(0, Textures.Length);

            foreach(SkinnedMeshRenderer _mesh in bodyMeshes)
            _mesh.material.mainTexture=Textures[selectedTexture];
        }
    }

    void OnEnable()
    {

        // The indicator added here is removed in getDamage when the enemy dies.
        if (OffScreenIndicator.instance)
            OffScreenIndicator.instance.AddIndicator(transform, 0);

        RemoveBodyComponent = GetComponent<RemoveBody>();

        // While the enemy is alive, the RemoveBody component stays disabled whenever removeBody is
        // set.
        if (removeBody && RemoveBodyComponent)
            RemoveBodyComponent.enabled = false;
       
    }

    // Use this for initialization
    void Start()
    {
        // Agent and Anim are fetched here, after Awake, so nothing in Awake can use them. Update
        // runs only after Start, so it always sees them.
        Agent = GetComponent<NavMeshAgent>();
        Anim = GetComponent<Animator>();

        // With no waypoints, no destination is set and the agent stays where it is.
        if (CurrentWaypoints.Length > 0)
            Agent.destination = CurrentWaypoints[currentIndex];
        // This replaces any AudioSource assigned in the inspector with the one on this object.
        AudioManager = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Picks the next waypoint. In random mode, with more than one point, it re-rolls until the
    /// pick differs from currentIndex, waiting one frame per retry. Otherwise it steps in order
    /// and wraps, e.g. with 3 points, index 2 goes to 0.
    /// </summary>
    IEnumerator getNextPoint()
    {

        if (randomizePoints)
        {
            int temp = Random.Range(0, CurrentWaypoints.Length);

            // With a single waypoint the loop never runs and the same index is kept. With two
            // points and currentIndex 0, it keeps rolling until it gets 1.
            while (temp == currentIndex && CurrentWaypoints.Length > 1)
            {
                temp = Random.Range(0, CurrentWaypoints.Length);
                yield return null;
            }

            nextPoint = temp;
            currentIndex = temp;

        }
        else
        {
            currentIndex++;

            if (currentIndex >= CurrentWaypoints.Length)
                currentIndex = 0;

            nextPoint = currentIndex;
        }

        Agent.SetDestination(CurrentWaypoints[nextPoint]);


        // Every sound in this class plays only when the PlayerPrefs key "Sounds" holds exactly the
        // string "True".
        if (Alerted && AudioManager && PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            AudioManager.PlayOneShot(AlertAnnouncings[Random.Range(0, AlertAnnouncings.Length)]);
        }

        StopCoroutine(getNextPoint());
    }

    public bool statusAlert()
    {
        return Alerted;
    }


    /// <summary>
    /// Calms the enemy. It clears Alerted without touching the Animator's "Alerted" bool and
    /// switches off detection and alerting through doDetect. It also sets CHANGE_POSITIONS, so a
    /// later alert in the WALKER branch runs to the destination instead of chasing.
    /// </summary>
    public void setNormalState()
    {
        Alerted = false;
        canAlertOther = false;
        canDetectPlayer = false;

        Detector.GetComponent<HitPoint>().doDetect(DetectorRange, canDetectPlayer, canAlertOther); //SetUp Alert Radius & Laert States
        AlertMotions = ShipEnemy.AlertBehaviour.CHANGE_POSITIONS;
    }


    /// <summary>
    /// Sets Alerted. Only when Anim exists does it update the Animator, tell the HitPoint to alert
    /// others and make the Detector's Rigidbody non-kinematic. A call made before Start only sets
    /// the flag and may play the sound.
    /// </summary>
    public void CanAlert(bool value)
    {
        Alerted = value;

        if (Anim)
        {
            Anim.SetBool("Alerted", value);
            Detector.GetComponent<HitPoint>().alertOthers(canAlertOther);
            Detector.GetComponent<Rigidbody>().isKinematic = false;
        }


        // The announcement plays whether value is true or false.
        if (AudioManager && PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            AudioManager.PlayOneShot(AlertAnnouncings[Random.Range(0, AlertAnnouncings.Length)]);
        }
    }

    /// <summary>
    /// Remaining health. getDamage subtracts from it and clamps it to 0 at death.
    /// </summary>
    public float TotalHelath = 100.0f;
    public float hitForce = 0.1f;
    public AudioClip[] AlertAnnouncings;
    bool getHitted = false;

    public int cashReward=10, score=50;

    /// <summary>
    /// Seconds between shots. fireTimer accumulates only while canFire is true, so 0.2 allows at
    /// most five raycasts per second.
    /// </summary>
    public float fireRate = 0.2f;
    /// <summary>
    /// Amount passed to playercontroller.Instance.Damage for each shot that hits the player.
    /// </summary>
    public float damageTopPlayer = 0.5f;
    /// <summary>
    /// The previous hit trigger index. It is reset before a new one is rolled from 1, 2 or 3.
    /// </summary>
    int hitTrg = 0;

    /// <summary>
    /// Delay before the dropped gun and this object are destroyed in getDamage. It is also the
    /// lifetime of the spawned deadReplacement.
    /// </summary>
    public float destroyTime = 0.5f;
    /// <summary>
    /// Hits after death are ignored, so score and cash are granted only once. Death comes at zero
    /// health or less: 100 health taking two 50 hits dies.
    /// </summary>
    public void getDamage(float value, Rigidbody bodyPart, bool isGrenadeDie)
    {
        if (Dead)
            return;

        TotalHelath -= value;

        if (TotalHelath <= 0.0f)
        {
            // The reward is granted before Dead is set, and the early return above stops any
            // second grant.
            GamePlayController.Instance.addScoreBonus(score, cashReward);

            TotalHelath = 0;
            Dead = true;

            Muzzle.SetActive(false);


            if (AudioManager && PlayerPrefs.GetString("Sounds").Equals("True"))
            {
                AudioManager.PlayOneShot(DeadSound);

            }


            if (Agent.speed != 0)
            {
                Agent.speed = 0;
                Agent.velocity = Vector3.zero;
                Agent.isStopped = true;

            }
            bodyHitted = bodyPart;
            // When deadReplacement is assigned, Die destroys this object at once rather than after
            // destroyTime.
            Die(false);


            // Notifies the level manager of the death and asks it to alert the other enemies.
            uh_LevelManager.Instance.EnemyDie();
            uh_LevelManager.Instance.AlertEnemeies();
            bodyForceTime = Time.time + 0.15f;


           
            //Weapon

            GunObject.transform.parent = null;
            // The gun is detached first so it outlives this object's destruction. It then gets a
            // Rigidbody and a convex MeshCollider, which Unity requires for a MeshCollider on a
            // non-kinematic body, so it falls.
            Destroy(GunObject,destroyTime);
            Destroy(this.gameObject,destroyTime);
            GunObject.AddComponent<Rigidbody>();
            GunObject.AddComponent<MeshCollider>().convex = true;

            if (OffScreenIndicator.instance)
                OffScreenIndicator.instance.RemoveIndicator(transform);
        }

        // Starts a hit reaction unless one is already playing, and does so even on the fatal hit.
        // The triggers Hit_1 to Hit_3 match the states Update checks to freeze the enemy.
        if (!OnHit)
        {
            Anim.ResetTrigger("Hit_" + hitTrg);

            hitTrg = Random.Range(1, 4);
            Anim.SetTrigger("Hit_" + hitTrg);

            if (AudioManager && PlayerPrefs.GetString("Sounds").Equals("True"))
            {
                AudioManager.PlayOneShot(hitSounds[Random.Range(0, hitSounds.Length)]);

            }
        }

        // Any damage alerts an enemy that was not yet alerted.
        if (!Alerted)
            CanAlert(true);
    }

    public Vector3 statePosition;
    /// <summary>
    /// Rate per second at which State_ID moves toward its target. With 0.5, going from 2 to 3 takes
    /// about two seconds.
    /// </summary>
    public float speedOfChangeState=0.5f;

    /// <summary>
    /// The speed check applies the stop settings only on the frame the enemy switches into idle. It
    /// also turns off firing.
    /// </summary>
    void doIdle()
    {

        if (Agent.speed != 0)
        {
            Agent.speed = 0;
            Agent.acceleration = 80;
            Agent.velocity = Vector3.zero;
            Agent.isStopped = true;
        }

        if (Anim.GetFloat("State_ID") != idleID)
        {
            float smoothTranstion = Mathf.MoveTowards(Anim.GetFloat("State_ID"), idleID, Time.smoothDeltaTime*speedOfChangeState);
            Anim.SetFloat("State_ID", smoothTranstion);
        }

        if (canFire)
            canFire = false;

    }

    void doWalkNormal()
    {


        // Speed and acceleration are written only when the speed differs, so they change on the
        // switch into walking and not every frame.
        if (Agent.speed!= walkSpeed)
        {
            Agent.speed = walkSpeed;
            Agent.acceleration = 20;
            Agent.isStopped = false;
            
        }

        if (Anim.GetFloat("State_ID") != 2)
        {
            float smoothTranstion = Mathf.MoveTowards(Anim.GetFloat("State_ID"), 2, Time.smoothDeltaTime * speedOfChangeState);
            Anim.SetFloat("State_ID", smoothTranstion);
        }

        if (canFire)
            canFire = false;
    }

    void doWalkAlert()
    {
    }

    /// <summary>
    /// Resets currentFireTime, so the reposition timer starts over each time the enemy goes back to
    /// running.
    /// </summary>
    void doRun()
    {
        currentFireTime = 0.0f;

        if (Agent.speed != runSpeed)
        {
            Agent.speed = runSpeed;
            Agent.acceleration = 20;
            Agent.isStopped = false;

        }

        if (Anim.GetFloat("State_ID") != 2)
        {

            float smoothTranstion = Mathf.MoveTowards(Anim.GetFloat("State_ID"), 2, Time.smoothDeltaTime * speedOfChangeState);
            Anim.SetFloat("State_ID", smoothTranstion);
        }
        if (canFire)
            canFire = false;
    }

    /// <summary>
    /// Runs toward the reposition spot with lower acceleration. Within stopingDistanceWhileFiring
    /// it fires and clears isChangingPos, so the FOLLOWER branch targets the player again from the
    /// next frame.
    /// </summary>
    void RunCustom()
    {
        if (Agent.speed != runSpeed)
        {
            Agent.speed = runSpeed;
            Agent.acceleration = 10;
            Agent.isStopped = false;

        }

        if (Anim.GetFloat("State_ID") != 2)
        {

            float smoothTranstion = Mathf.MoveTowards(Anim.GetFloat("State_ID"), 2, Time.smoothDeltaTime * speedOfChangeState);
            Anim.SetFloat("State_ID", smoothTranstion);
        }
        if (canFire)
            canFire = false;

        if (Agent.remainingDistance < stopingDistanceWhileFiring)
        {
            doFire();
            isChangingPos = false;
        }

    }


    void doLeftStraf()
    {

    }

    void doRightStraf()
    {

    }
    [Header("Change Position while Fire")]
    public float timeToChangePosition = 5.0f;
    public float sphereRadius = 5.0f;
    public float stopingDistanceWhileFiring = 5.0f;
    /// <summary>
    /// Halts the agent and blends to State_ID 3 for FOLLOWER or CHANGE_POSITIONS, or to 4 for
    /// CROUCHER. OTHER keeps the current pose. It then enables firing and advances the reposition
    /// timer.
    /// </summary>
    void doFire()
    {
        if (Agent.speed != 0)
        {
            Agent.speed = 0;
            Agent.acceleration = 80;
            Agent.velocity = Vector3.zero;
            Agent.isStopped = true;
        }

        if (AlertMotions == AlertBehaviour.CHANGE_POSITIONS || AlertMotions == AlertBehaviour.FOLLOWER)
        {
            if (Anim.GetFloat("State_ID") != 3)
            {
                float smoothTranstion = Mathf.MoveTowards(Anim.GetFloat("State_ID"), 3, Time.smoothDeltaTime * speedOfChangeState);
                Anim.SetFloat("State_ID", smoothTranstion);
            }


        }
        else if (AlertMotions == AlertBehaviour.CROUCHER)
        {

            if (Anim.GetFloat("State_ID") != 4)
            {
                float smoothTranstion = Mathf.MoveTowards(Anim.GetFloat("State_ID"), 4, Time.smoothDeltaTime * speedOfChangeState);
                Anim.SetFloat("State_ID", smoothTranstion);
            }
        }

        if (!canFire)
            canFire = true;


        CheckFiringTime();
           
      }

    float currentFireTime=0;

    /// <summary>
    /// With timeToChangePosition set to 5, after just over five seconds of frames calling doFire
    /// the timer resets. A random nearby destination is then sent, and isChangingPos stops the
    /// chase from overriding it.
    /// </summary>
    void CheckFiringTime()
    {
        currentFireTime += Time.smoothDeltaTime;

        if (currentFireTime > timeToChangePosition)
        {
            currentFireTime = 0;
            Agent.SetDestination(GetPosition());
            isChangingPos = true;
        }
    }

    /// <summary>
    /// Picks a random point within sphereRadius of the enemy and snaps it to the nearest NavMesh
    /// position within the same radius.
    /// </summary>
    Vector3 GetPosition()
    {
        randomPosition = Random.insideUnitSphere * sphereRadius;
        randomPosition += transform.position;
        NavMeshHit hit;
        NavMesh.SamplePosition(randomPosition, out hit, sphereRadius, 1);
        // Stored so Update can measure the distance to this spot while the enemy repositions.
        changedPos = hit.position;
        return changedPos;
    }
    void doReload()
    {


    }

    void doAim()
    {


    }
    private bool isChangingPos = false;
    public GameObject testObj;
    private Vector3 changedPos;
    private Vector3 randomPosition;
    void Update()
    {

        if (!Dead)
        {

            // While a hit state plays (Hit_3 only once its normalizedTime is above 0), the enemy
            // is halted and the rest of Update is skipped, so it neither fires nor moves. OnHit
            // also stops getDamage from restarting the reaction.
            if (Anim.GetCurrentAnimatorStateInfo(0).IsName("Hit_1") || Anim.GetCurrentAnimatorStateInfo(0).IsName("Hit_2") || (Anim.GetCurrentAnimatorStateInfo(0).IsName("Hit_3") && Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0))
            {
                OnHit = true;
                if (Agent.speed != 0)
                {
                    Agent.velocity = Vector3.zero;
                    Agent.acceleration = 80;
                    Agent.speed = 0;
                    Agent.isStopped = true;
                }
                return;
            }

            if (OnHit)
                OnHit = false;


            if (canFire && !Dead && !OnHit && PlayerTaregt)
            {
                fireTimer += Time.deltaTime;
                // Vector from the muzzle origin to the player. It is used only for the debug ray
                // below.
                Vector3 dir = PlayerTaregt.position - pointRayCast.transform.position;

                // When the timer reaches fireRate, it resets, the muzzle shows and a ray of up to
                // 200 units is cast toward the player.
                if (fireTimer >= fireRate)
                {
                    fireTimer = 0.0f;
                    Muzzle.SetActive(true);

                    //1st is gameobject, 2nd is players position, subtract with origin of enemy position to make its direction, 3rd is length
                    if (Physics.Raycast(pointRayCast.transform.position, PlayerTaregt.position - pointRayCast.transform.position, out Hit, 200))
                    {

                        Debug.DrawRay(pointRayCast.transform.position, (PlayerTaregt.position - pointRayCast.transform.position) * 10, Color.blue, 3.0f);

                        // A Building hit disables firing, and because it is not the Player, the
                        // else branch below also runs.
                        if(Hit.collider.tag == "Building")
                        {
                            print("Hitting to Building");
                            canFire = false;
                            print("Value of Can fire == " + canFire);
                        }

                        // Only a ray whose first hit is tagged Player deals damage and counts down
                        // clip.
                        if (Hit.collider.tag == "Player")
                        {
                            Debug.DrawRay(pointRayCast.transform.position, dir * 10f, Color.red, 3.0f);
                            playercontroller.Instance.Damage(damageTopPlayer);
                            clip--;
                        }
                        else
                        {
                            //if player is not in view, stop shooting
                            canFire = false;
                            Muzzle.SetActive(false);

                            // Forcing FOLLOWER makes a WALKER enemy chase the player again to
                            // regain line of sight.
                            if (AlertMotions != AlertBehaviour.FOLLOWER)
                                AlertMotions = AlertBehaviour.FOLLOWER;


                        }
                    }

                    // The fire sound plays on every shot frame, whether or not the ray hit the
                    // player.
                    if (AudioManager && PlayerPrefs.GetString("Sounds").Equals("True"))
                    {
                        AudioManager.PlayOneShot(FireSound);

                    }
                }
                else
                {
                    // The muzzle shows only on the frame a shot fires and is hidden on the next
                    // frame.
                    if (Muzzle.activeSelf)
                        Muzzle.SetActive(false);
                }
            }

            //Normal Walker
            if (BasicBehavior == Movement.WALKER)
            {
                if (Agent.destination == CurrentWaypoints[nextPoint])
                    moveTime += Time.smoothDeltaTime;

                if (Alerted) //Player in Range
                {
                    // The player is found by its "Player" tag once and then cached.
                    if (PlayerTaregt == null)
                        PlayerTaregt = GameObject.FindGameObjectWithTag("Player").transform;

                    if (AlertMotions == AlertBehaviour.FOLLOWER)
                    {
                        // While repositioning, the reposition destination is kept instead of the
                        // player's position.
                        if (PlayerTaregt && !isChangingPos)
                        {
                            Agent.SetDestination(PlayerTaregt.position);
                        }
                        // Before a path is computed, remainingDistance cannot be relied on, so the
                        // straight-line distance to the current goal is used instead.
                        if (Agent.pathPending || Agent.remainingDistance == Mathf.Infinity)
                        {
                            if (isChangingPos)
                            {
                                dist = Vector3.Distance(transform.position, changedPos);
                            }
                            else
                            {
                                dist = Vector3.Distance(transform.position, PlayerTaregt.position);
                            }
                                
                        }
                        else {
                            dist = Agent.remainingDistance;
                        }
                        if (dist < FireDistance) //attack Mode
                        {
                            if (isChangingPos == false)
                            {
                                doFire();
                                Vector3 relativePos = PlayerTaregt.position - transform.position;
                                // Zeroing y keeps the turn to yaw only, so the enemy never tilts
                                // up or down.
                                relativePos.y = 0;
                                Quaternion rot = Quaternion.LookRotation(relativePos);
                                // Slerp clamps its factor to 1. With speedOfLook 120 and a frame
                                // of about 0.016 s the factor is about 1.9, so the enemy snaps to
                                // face the player each frame.
                                transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.smoothDeltaTime * speedOfLook);
                            }
                            else
                                RunCustom();
                        }
                        else
                        { //Alert Mode
                            doRun();
                        }
                    }
                    else
                    {

                        // Non-FOLLOWER modes run to the agent's current destination. Once within
                        // 0.2 units they fire and face the player, then move on via getNextPoint
                        // after StayTime.
                        if (Agent.remainingDistance > 0.2f)
                        {
                            doRun();
                        }
                        else
                        {
                            doFire();
                            print("Do Fire 2");
                            Vector3 relativePos = PlayerTaregt.position - transform.position;
                            relativePos.y = 0;
                            Quaternion rot = Quaternion.LookRotation(relativePos);
                            transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.smoothDeltaTime * speedOfLook);
                            moveTime += Time.smoothDeltaTime;
                            if (moveTime >= StayTime)
                            {
                                moveTime = 0.0f;
                                StartCoroutine(getNextPoint());
                            }
                        }

                    }
                }
                else
                {//Normal Patrol Mode

                    // Unalerted patrol: walk while more than 0.2 units remain, otherwise idle at
                    // the point until StayTime has passed.
                    if (Agent.remainingDistance > 0.2f)
                    {

                        doWalkNormal();
                    }

                    else
                    {
                        doIdle();
                        moveTime += Time.smoothDeltaTime;
                        if (moveTime >= StayTime)
                        {
                            moveTime = 0.0f;
                            StartCoroutine(getNextPoint());
                        }
                    }
                }
            }
            //Showin Enemy
            else if (AlertMotions == AlertBehaviour.FOLLOWER)
            {
                
                // Non-walker followers stand idle until alerted and then chase and fire.
                if (Alerted) //Player in Range
                {

                    // On the first alerted frame the player is only looked up, so the chase starts
                    // on the next frame.
                    if (PlayerTaregt == null)
                        PlayerTaregt = GameObject.FindGameObjectWithTag("Player").transform;
                    else
                    {
                        // The destination is reset only when the player has moved, which avoids
                        // repeating the path request each frame.
                        if (PlayerTaregt && Agent.destination != PlayerTaregt.position)
                        {
                            Agent.SetDestination(PlayerTaregt.position);
                        }
                        if (Agent.remainingDistance < FireDistance) //attack Mode
                        {
                            doFire();
                            print("Do Fire 3");
                            // Resetting right after doFire keeps CheckFiringTime below
                            // timeToChangePosition, so this branch never repositions unless that
                            // time is shorter than one frame.
                            currentFireTime = 0.0f;
                            Vector3 relativePos = PlayerTaregt.position - transform.position;
                            relativePos.y = 0;
                            Quaternion rot = Quaternion.LookRotation(relativePos);
                            transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.smoothDeltaTime * speedOfLook);
                        }
                        else
                        { //Alert Mode


                            doRun();
                        }
                    }
                }
                else
                {  //Normal Patrol Mode
                    doIdle();
                }
            }

        }
    }

    /// <summary>
    /// Turned on by doFire and off by the other movement helpers and by a blocked ray. Update's
    /// firing block reads it on the next frame.
    /// </summary>
    [HideInInspector]
    public bool canFire = false;

    public int totalClipSize = 30;
    public int clip = 30;

    public GameObject Muzzle;
    public GameObject GunObject;
    /// <summary>
    /// Origin of the firing ray.
    /// </summary>
    public GameObject pointRayCast;

    public AudioClip FireSound;
    public AudioClip DeadSound;
    public AudioClip[] hitSounds;
    /// <summary>
    /// Replaced in Start by this object's own AudioSource.
    /// </summary>
    public AudioSource AudioManager;
    private float fireTimer;
    private RaycastHit Hit;
    private bool OnHit = false;
    private FPSPlayer damagePlayerRef;

    float dist = 0.0f;


    /// <summary>
    /// Acts only when deadReplacement is assigned. Otherwise the delayed Destroy in getDamage
    /// removes the enemy.
    /// </summary>
    void Die(bool isExplosion)
    {
        if (deadReplacement)
        {
            if (PlayerTaregt == null)
                PlayerTaregt = GameObject.FindGameObjectWithTag("Player").transform;
            // Points from the player to the enemy. With the player at the origin and the enemy at
            // (0,0,5), the pieces are pushed along +z.
            Vector3 directionVal = transform.position - PlayerTaregt.position;
            GameObject shipBlood = Instantiate(deadReplacement, transform.position, transform.rotation);
            // GetComponentsInChildren also returns the root's own Transform, so a Rigidbody on the
            // root is pushed too.
            Transform[] bloodParts = shipBlood.GetComponentsInChildren<Transform>();
            foreach (Transform bloodPart in bloodParts)
            {
                if (bloodPart.gameObject.GetComponent<Rigidbody>())
                {
                    bloodPart.gameObject.GetComponent<Rigidbody>().AddForce(directionVal.normalized * hitForce, ForceMode.Impulse);
                }
            }
            Destroy(this.gameObject);
            // The enemy is removed immediately, while the replacement pieces stay for destroyTime
            // seconds.
            Destroy(shipBlood,destroyTime);
        }
    }
}
