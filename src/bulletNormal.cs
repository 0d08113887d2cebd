/*
 * Flies a projectile straight along its own forward axis every frame and removes it after LifeTime
 * seconds. On a hit, it passes Damage to a Player-tagged playercontroller or an ExplosiveObject,
 * then hides itself.
 */
using UnityEngine;

public class bulletNormal : MonoBehaviour
{
    public static bulletNormal Instance;
    [HideInInspector]
    public Transform target;
    Quaternion targetRotation;
    public float LifeTime = 2.0f;
    [HideInInspector]
    public float Damage = 20f;
    public float speed = 100.0f;
    public float homingTrackingSpeed = 3f;

    private void Awake()
    {
        // Only the first bullet to wake becomes Instance; later ones leave it as is.
        if (!Instance)
        {
            Instance = this;
        }
    }
    void Start()
    {
        Move();
        Destroy(this.gameObject,LifeTime);
    }

    public void SetTarget(Transform Target)
    {
        target = Target;
    }
    // Update is called once per frame
    void Update()
    {
        Move();
    }

    void Move()
    {
        // Speed is in units per second: at 100 with a 0.02 s frame, it moves 2 units.
        this.transform.Translate(Vector3.forward * Time.deltaTime*speed);
    }
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag=="Player" && other.gameObject.GetComponent<playercontroller>())
        {
            other.gameObject.GetComponent<playercontroller>().Damage(Damage);
            print("Damage to Player");
        }
        if (other.gameObject.GetComponent<ExplosiveObject>())
        {
            other.gameObject.GetComponent<ExplosiveObject>().ApplyDamage(Damage);
        }
        // The Destroy scheduled in Start still removes the hidden object later.
        this.gameObject.SetActive(false);
    }
}
