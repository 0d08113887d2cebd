using UnityEngine;

/// <summary>
/// Slow-motion sniper shot: ends the slow motion when the bullet hits and keeps what it hit.
/// </summary>
public class SlomoSniperX : MonoBehaviour
{
    public AudioSource BulletSound;
    public GameObject target;

    public void afterCollision()
    {
        Time.timeScale = 1;
    }

    public void setTarget(GameObject hitObject)
    {
        target = hitObject;
    }
}
