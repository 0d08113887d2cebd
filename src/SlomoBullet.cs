/*
 * Drives a bullet with physics and spins its visible model. On its first collision, it passes the
 * object it hit to a SlomoSniperX camera effect and deactivates itself. setSpeed sets its velocity
 * along Direction.
 */
using UnityEngine;
using System.Collections;

public class SlomoBullet : MonoBehaviour
{

	public Vector3 Direction;
	public float speed = 250;
	public float destrotTime=2.0f;

    public Rigidbody rig;

	public bool Projectile;
	public Transform StartSetupPoint;
	public Transform[] followPoint;
	public Transform BulletModel;
	public SlomoSniperX CameraEffect;
    public GameObject BulletBackEffect;
    public GameObject BulletSpeedUpEffect;

    ConstantForce ForceComponent;
	

	public GameObject[] AssualtBullets;

	public MeshRenderer BulletMesh;

    public float rotationSpeed = 10;
	public float Curr_rotationSpeed=10;

	void Start()
	{
        rig = GetComponent<Rigidbody>();
        ForceComponent = GetComponent<ConstantForce> ();

        // The object is destroyed destrotTime seconds after Start, whether or not it hits
        // anything.
        Destroy(gameObject, destrotTime);
	}

	IEnumerator SpawnShell()
	{
        yield return new WaitForSeconds(0.025f);

        Debug.LogError("SpawnShell");
		AssualtBullets[1].SetActive(true); 
		CameraEffect.BulletSound.Play ();

        yield return new WaitForSeconds(0.025f);
        AssualtBullets[2].SetActive(true);
        CameraEffect.BulletSound.Play ();
	}
	public void SetForceOnBullet(Vector3 Force)
	{
		ForceComponent.force=Force;
	}
	void FixedUpdate()
	{
		if (Curr_rotationSpeed != 2) {
			// Spin eases toward 2 degrees per physics step. Lerp clamps its factor to 1, so with
			// rotationSpeed 10 and timeScale 1 it drops straight to 2, while a tiny timeScale
			// slows the easing.
			Curr_rotationSpeed = Mathf.Lerp (Curr_rotationSpeed, 2, Time.timeScale * rotationSpeed);
		}


		BulletModel.Rotate (Vector3.forward * Curr_rotationSpeed);
	}
	public void setRotationSpeed(float Value)
	{
		rotationSpeed = Value;
	}
    public void setSpeed(float value){			
		speed = value;
		// rig is set in Start, so a call made before Start falls back to GetComponent.
		if (rig != null) {
			rig.velocity = Direction * value;
		} else {
			GetComponent<Rigidbody> ().velocity = Direction * value;
		}
    }

	public float getSpeed()
	{
		return speed;
	}
	void OnCollisionEnter(Collision Other)
	{
		print ("Collider Obj : " + Other.gameObject.name);
        // The camera effect is told about the collision and given the hit object before the bullet
        // deactivates itself.
        CameraEffect.afterCollision();
        CameraEffect.setTarget(Other.gameObject);
        gameObject.SetActive (false);
    }
}
