using UnityEngine;

/// <summary>
/// The player's health. Running out of hit points ends the level once.
/// </summary>
public class playercontroller : MonoBehaviour
{
    public static playercontroller Instance;
    public float hitpoints = 150;
    bool isDead;

    /// <summary>
    /// The health left, which the mission-complete stars are counted from.
    /// </summary>
    public float falldamage
    {
        get { return hitpoints; }
    }

    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }

    public void Damage(float damage)
    {
        if (isDead)
            return;

        hitpoints -= damage;
        if (hitpoints <= 0)
        {
            isDead = true;
            GamePlayController.Instance.PlayerDead();
        }
    }
}
