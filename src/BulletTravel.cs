/*
 * Moves a projectile forward at a constant speed and tracks two distances: how far it is from
 * where it spawned, and how far it is from a body part straight ahead. When its trigger enters a
 * collider tagged Head, Body or Legs, it stops and deactivates itself. If that collider has a
 * HitPoint component, the bullet also applies 200 damage through it.
 */
using UnityEngine;

public class BulletTravel : MonoBehaviour
{
    public Transform[] BulletPoints;

    Vector3 Startingpoint;

    Transform myTransform;

    public float Distance;

    public float BulletSpeed = 10.0f;

    public bool isLastPartActive;

    public float fromDistance;

    public bool regainCheck;
    public GameObject obj;
    // Use this for initialization
    void Start()
    {
        Startingpoint = transform.position;
        myTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Translate works in local space, so the bullet travels along its own facing; multiplying
        // by deltaTime makes BulletSpeed units per second.
        transform.Translate(Vector3.forward * Time.deltaTime * BulletSpeed);
    }

    private void FixedUpdate()
    {
        // Straight-line distance from the spawn point, not the length of the path travelled.
        Distance = Vector3.Distance(transform.position, Startingpoint);
    }

    private void LateUpdate()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, 250))
        {
            if (hit.transform.gameObject.tag == "Head" || hit.transform.gameObject.tag == "Body" || hit.transform.gameObject.tag == "Legs")
            {
                Debug.DrawRay(transform.position, transform.forward * 250, Color.blue, 50);
                // Measured to the hit object's pivot, not the ray's hit point, and kept at its
                // last value when the ray finds no tagged part within 250 units.
                fromDistance = Vector3.Distance(hit.transform.position, transform.position);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Body" || other.gameObject.tag == "Head" || other.gameObject.tag == "Legs")
        {
            isLastPartActive = true;
            BulletSpeed = 0;
            // Deactivating stops later Update and LateUpdate calls, but the rest of this method
            // still runs.
            gameObject.SetActive(false);
            if (other.gameObject.GetComponent<HitPoint>())
            {
                other.gameObject.GetComponent<HitPoint>().ApplyDamage(200, false);
                print("Apply Damage");
            }
        }
    }

    void RegainItems()
    {
        regainCheck = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
    }
}
