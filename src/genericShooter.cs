using UnityEngine;

/// <summary>
/// The player's gun; only its spare ammunition is kept here.
/// </summary>
public class genericShooter : MonoBehaviour
{
    public int spareAmmo;

    public void pickAmmo(int amount)
    {
        spareAmmo += amount;
    }
}
