/*
 * Drives a slow-motion bullet camera. Once StartActionCamera is set, Update calls
 * ActionCameraSetup every frame. Its first call spawns the bullet through the Spawnbullet
 * coroutine. After that it moves a separate camera through numbered steps from actioncamsettings,
 * each setting time scale, camera offset, field of view, bullet speed and scale. Steps advance as
 * the bullet's BulletTravel distance passes percentage marks of ShotDistance. When BulletTravel
 * raises isLastPartActive, LastStepActionCam takes over, and 1.5 seconds later LastPartFalseFunc
 * hands control back to the main camera and canvas at normal time scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActionCamera : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static ActionCamera Instance;
    public GameObject Bullet, MainCamera, Camera, snowParticle, BulletParticles;
    public Transform BulletInstTransform, cameraInstTransform;
    public Vector3 CamPoistion;
    public Vector3[] CamRotation;
    private GameObject bullet;
    public BulletTravel bulletTravel;
    public float Traveldistance;
    public GameObject CanvasObj, ActionGun;
    [Header("")]

    public Vector3 LastCamPosition;
    private bool isTimeScaleCheck;
    public GameObject pos, mainGun, dummyGun;
    [Header("Sounds")]
    public AudioClip BulletFireSound, bulletMovingSound;
    public AudioSource ActionCamAudioSource, ActionCamAudioSource2;
    [Space(2f)]
    public bow refBow;
    [Header("")]
    public ActionCamSettings[] actioncamsettings;


    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }

    }

    // Use this for initialization
    void Start()
    {
        if (MainCamera == null)
        {
            Debug.LogError("Assign the Main camera in inspector");
        }
        if (CanvasObj == null)
        {
            Debug.LogError("Assign the Canvas in inspector");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (StartActionCamera)
            ActionCameraSetup();

        // From the frame BulletTravel reports its last part, stepping stops and LastStepActionCam
        // runs every frame until LastPartFalseFunc clears the flag.
        if (bulletTravel != null && bulletTravel.isLastPartActive)
        {
            StartActionCamera = false;
            LastStepActionCam();
        }
    }

    float FromDistanceTotal;

    public float lastStepDistanceMini;
    public float lastStepDistanceMaxi;
    float lastDistanceRemaingCheck;

    /// <summary>
    /// One entry per camera step; step n reads entry n-1. Stepdistance is a percentage of
    /// ShotDistance, so 20 with ShotDistance 50 marks 10 units of travel.
    /// </summary>
    [System.Serializable]
    public class ActionCamSettings
    {
        public float Stepdistance, SteptimeScale;
        public int FieldOfView = 60;
        public Vector3 StepCamDistance, StepBulletScale;
        public float TimeforThisStep, BulletSpeed = 10f, CamMoveSpeed = 10f, CamFOVSpeed = 10f;
        public bool isLookAt = true;
    }
    public void ActionCameraSetup()
    {
        float TheDistance = 0;
        if (bullet == null)
        {
            // StartCoroutine runs Spawnbullet synchronously up to its first yield, so bullet and
            // bulletTravel are already assigned when the next lines read them.
            StartCoroutine("Spawnbullet");
        }
        Traveldistance = bulletTravel.Distance;

        TheDistance = ShotDistance * (actioncamsettings[CurrentStep - 1].Stepdistance / 100);
        // Example: ShotDistance 50 and Stepdistance 30 give a mark of 15, and once Traveldistance
        // exceeds 15 the step may change. The normal advance needs fromDistance still above
        // lastDistanceRemaingCheck and stops at Length-1, so the last entry is not reached this
        // way.
        if (Traveldistance > ShotDistance * (actioncamsettings[CurrentStep - 1].Stepdistance / 100))
        {
            TheDistance = (ShotDistance * (actioncamsettings[CurrentStep - 1].Stepdistance / 100));
            if (CurrentStep < actioncamsettings.Length - 1 && bulletTravel.fromDistance > lastDistanceRemaingCheck)
            {
                CurrentStep++;
                if (CurrentStep == 6)
                {
                    ActionCamAudioSource2.volume = 0.15f;
                }

                print("CurrentStep =" + CurrentStep);
                Camera.transform.LookAt(bullet.transform.position);
                bullet.transform.localScale = actioncamsettings[CurrentStep - 1].StepBulletScale;
            }
            else if (CurrentStep < actioncamsettings.Length && bulletTravel.fromDistance < lastDistanceRemaingCheck)
            {
                CurrentStep = 6;
                bulletTravel.BulletSpeed = 5;
                ActionCamAudioSource2.volume = 0.15f;
                ActionGun.SetActive(false);
                print("CurrentStep =" + CurrentStep);
                Camera.transform.LookAt(bullet.transform.position);
                bullet.transform.localScale = actioncamsettings[CurrentStep - 1].StepBulletScale;
            }
        }

        // Time.timeScale also scales WaitForSeconds and Invoke delays, so the waits in Spawnbullet
        // and LastStepActionCam run in slowed time.
        Time.timeScale = actioncamsettings[CurrentStep - 1].SteptimeScale;
        Debug.Log("Current Step = " + CurrentStep);
        CamPoistion = actioncamsettings[CurrentStep - 1].StepCamDistance;
        // Lerping by deltaTime times CamMoveSpeed eases the camera toward the bullet plus the step
        // offset each frame rather than snapping to it.
        Camera.transform.position = Vector3.Lerp(Camera.transform.position, bullet.transform.position + CamPoistion, Time.deltaTime * actioncamsettings[CurrentStep - 1].CamMoveSpeed);
        if (actioncamsettings[CurrentStep - 1].isLookAt)
            Camera.transform.LookAt(bullet.transform.position);
        if (CurrentStep >= 3)
            ActionGun.SetActive(false);

        bulletTravel.BulletSpeed = actioncamsettings[CurrentStep - 1].BulletSpeed;
        bullet.transform.localScale = actioncamsettings[CurrentStep - 1].StepBulletScale;
        Camera.GetComponent<Camera>().fieldOfView = Mathf.Lerp(Camera.GetComponent<Camera>().fieldOfView, actioncamsettings[CurrentStep - 1].FieldOfView, Time.deltaTime * actioncamsettings[CurrentStep - 1].CamFOVSpeed);
    }
    /// <summary>
    /// CamFoV, CamFOVSpeed and CamMoveSpeed are used only in the last part; the steps use their own
    /// speeds.
    /// </summary>
    public float ShotDistance = 50, CamFoV = 40, CamFOVSpeed = 1, CamMoveSpeed = 10;
    /// <summary>
    /// 1-based index into actioncamsettings.
    /// </summary>
    public int CurrentStep = 1;
    public bool StartActionCamera = false;
    public IEnumerator Spawnbullet()
    {
        bullet = Instantiate(Bullet, refBow.projectilePos.position, refBow.projectilePos.rotation); //Loac Bullet
        mainGun.SetActive(false);
        dummyGun.SetActive(true);
        bulletTravel = bullet.GetComponent<BulletTravel>();
        ActionGun.SetActive(true);
        bullet.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
        snowParticle.SetActive(true);
        MainCamera.GetComponent<Camera>().enabled = false;
        Camera.SetActive(true);
        CanvasObj.SetActive(false);
        Camera.transform.position = cameraInstTransform.position;
        Camera.transform.LookAt(bullet.transform.position);

        // WaitForSeconds resumes no earlier than the next frame, so the muzzle particles appear at
        // least one frame after the bullet.
        yield return new WaitForSeconds(0.0015f);


        Instantiate(BulletParticles, refBow.projectilePos.position, refBow.projectilePos.rotation);

        bulletTravel.BulletSpeed = 10;
        yield return new WaitForSeconds(0.1f);
        isTimeScaleCheck = true;
        // Steps begin only after this wait unless ActionCamCalling already set the flag.
        StartActionCamera = true;
        FromDistanceTotal = bulletTravel.fromDistance;

        // Shots starting at 40 units or less use lastStepDistanceMaxi as the threshold for the
        // jump to step 6, and longer shots use lastStepDistanceMini. Until this line runs, the
        // threshold is 0.
        if (FromDistanceTotal <= 40)
        {
            lastDistanceRemaingCheck = lastStepDistanceMaxi;
        }
        else
        {
            lastDistanceRemaingCheck = lastStepDistanceMini;
        }
    }
    public void LastStepActionCam()
    {
        Debug.Log("LastStepActionCam");
        // The target is relative to the camera's current position, so each frame moves it a
        // further fraction of LastCamPosition for as long as this runs.
        Camera.transform.position = Vector3.Lerp(Camera.transform.position, Camera.transform.position + LastCamPosition, Time.deltaTime * CamMoveSpeed);
        // The blend factor is CamFOVSpeed itself, not scaled by deltaTime, so at the default of 1
        // the field of view snaps to CamFoV.
        Camera.GetComponent<Camera>().fieldOfView = Mathf.Lerp(Camera.GetComponent<Camera>().fieldOfView, CamFoV, CamFOVSpeed);
        // This runs every frame of the last part, so several invokes queue up; the first to fire
        // clears isLastPartActive and CancelInvoke drops the rest.
        Invoke("LastPartFalseFunc", 1.5f);
    }
    void LastPartFalseFunc()
    {
        bulletTravel.isLastPartActive = false;
        CanvasObj.SetActive(true);
        Time.timeScale = 1;
        MainCamera.GetComponent<Camera>().enabled = true;
        Camera.SetActive(false);
        CancelInvoke("LastPartFalseFunc");
    }
    /// <summary>
    /// Setting the flag makes the next Update spawn the bullet and start step 1.
    /// </summary>
    public void ActionCamCalling()
    {
        StartActionCamera = true;
    }

}
