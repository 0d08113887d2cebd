/*
 * Handles pickups and mission triggers. When the Player enters this object's trigger, it may play
 * a sound and then acts by CurrentItem: closing a safe, making the girl follow or dropping her,
 * starting hostage clapping, or adding ammo or health. It then turns off its collider and, except
 * for the safe, destroys itself. Mission items increment the static taskCompleted and ask
 * uh_LevelManager to check the mission; ammo and health do not. A NormalPeople tag removes the
 * item with no effect.
 */
using UnityEngine;
using System;

public class ah_CollectItem : MonoBehaviour
{
    public ItemType CurrentItem;
    public GameObject SafeEffect;
    public Animator animator;
    public CharacterAnimationsController ref_CACtrl;
    public bool GirlEndPoint = false, isHostageClap;
    public static ah_CollectItem Instance = null;
    public AudioSource audioSource;
    public AudioClip audioClipToPlay;
    /// <summary>
    /// Static, so one count is shared by every item in the scene, and nothing here resets it.
    /// </summary>
    public static int taskCompleted;
    public genericShooter refGenericShooter;
    public  TargetLocator targetLocator;
    public Transform girlDropPoint;
    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (targetLocator == null)
        {
            targetLocator = FindObjectOfType<TargetLocator>();
        }
      
        // refGenericShooter is looked up after 3 seconds, or by an earlier ammo pickup.
        Invoke("IntialRefernce", 3);
        
    }
    private void IntialRefernce()
    {
        refGenericShooter = FindObjectOfType<genericShooter>();
    }

    /// <summary>
    /// Only "Safe" keeps the object and sets the animator's safeClose bool; any other name destroys
    /// this GameObject.
    /// </summary>
    public void ItemCollected(string itemName)
    {
        if (itemName.Equals("Safe"))
        {
            if (animator != null)
            {
                animator.SetBool("safeClose", true);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Prefers a BoxCollider; without one, the object must carry a MeshCollider.
    /// </summary>
    void DisableCollider()
    {
        if (GetComponent<BoxCollider>())
        {
            GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            GetComponent<MeshCollider>().enabled = false;

        }
    }
    private void OnTriggerEnter(Collider collision)
    {
        
        if (collision.gameObject.tag.Equals("Player"))
        {
            // The sound plays only when the "Sounds" preference holds exactly "True".
            if (audioClipToPlay != null && PlayerPrefs.GetString("Sounds").Equals("True"))
            {
                audioSource.PlayOneShot(audioClipToPlay, 1);
            }
            if (CurrentItem == ItemType.Safe)
            {
                ItemCollected("Safe");
                // The safe stays in the scene, so turning off its collider keeps a second entry
                // from counting the task again.
                DisableCollider();
                SafeEffect.SetActive(false);
                taskCompleted++;
                uh_LevelManager.Instance.MissionCheck();
            }
            else if (CurrentItem == ItemType.Girl)
            {
                if (ref_CACtrl == null)
                {
                    ref_CACtrl = FindObjectOfType<CharacterAnimationsController>();
                }
                if (!GirlEndPoint)
                {
                    // The pointer and TargetLocator now guide the player toward girlDropPoint
                    // while the girl follows.
                    GamePlayController.Instance.pointer.SetActive(true);
                    targetLocator.setTarget(girlDropPoint, true);
                    ref_CACtrl.SetFolllowThePlayer();
                    // The collider goes off before Destroy, which Unity defers to the end of the
                    // frame, so this trigger cannot fire again in between.
                    DisableCollider();
                    ItemCollected("NON");
                    taskCompleted++;
                    uh_LevelManager.Instance.MissionCheck();
                    print("Pick the girl");
                }
                else
                {
                    ref_CACtrl.PlayerObj = transform.gameObject;
                    // With the agent sent to this object, which is removed below, and
                    // stoppingDistance at 0, she walks right onto the drop point.
                    ref_CACtrl.navMeshAgent.SetDestination(transform.position);
                    ref_CACtrl.navMeshAgent.stoppingDistance = 0;
                    DisableCollider();
                    ItemCollected("NON");
                    taskCompleted++;
                    uh_LevelManager.Instance.MissionCheck();
                    print("Drop the girl");
                }
            }
            else if (CurrentItem == ItemType.Hostage)
            {
                if (ref_CACtrl == null)
                {
                    ref_CACtrl = FindObjectOfType<CharacterAnimationsController>();
                }
                ref_CACtrl.HostageClapping();
                DisableCollider();
                taskCompleted++;
                 uh_LevelManager.Instance.MissionCheck();
                 print("Value of task Completed ="+ taskCompleted);
                ItemCollected("NON");
            }else if(CurrentItem == ItemType.Ammo)
            {
                if (refGenericShooter == null)
                {
                    refGenericShooter = FindObjectOfType<genericShooter>();
                }
                // Each pickup adds 15 rounds and counts no task.
                refGenericShooter.pickAmmo(15);
                DisableCollider();
                ItemCollected("NON");
            }else if(CurrentItem == ItemType.Health)
            {
                // Adds 100 hitpoints with no cap here and counts no task.
                playercontroller.Instance.hitpoints += 100;
                print("Ammo Pick");
                DisableCollider();
                ItemCollected("NON");
            }
            else
            {
                // Any other item type counts as a mission task.
                print("File item Collected");
                DisableCollider();
                ItemCollected("NON");
                taskCompleted++;
                uh_LevelManager.Instance.MissionCheck();
            }
        }else if(collision.gameObject.tag.Equals("NormalPeople"))
        {
            DisableCollider();
            ItemCollected("NON");
        }
    }
}
