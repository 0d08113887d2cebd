using UnityEngine;

/// <summary>
/// The sniper; the slow-motion bullet leaves from projectilePos.
/// </summary>
public class bow : MonoBehaviour
{
    public Transform projectilePos;
}
