// Stand-in for the first-person shooter kit the game was built on (not its code): the classes the
// scripts name, with the little behaviour they rely on.
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour
{
}

public class FPSPlayer : MonoBehaviour
{
}

/// <summary>Once enabled, removes the object it is on after bodyStayTime seconds.</summary>
public class RemoveBody : MonoBehaviour
{
    public float bodyStayTime = 15f;
    float stayed;

    void Update()
    {
        stayed += Time.deltaTime;
        if (stayed >= bodyStayTime)
            Destroy(gameObject);
    }
}

/// <summary>Loses hit points to damage and is removed at none.</summary>
public class ExplosiveObject : MonoBehaviour
{
    public float hitPoints = 50f;

    public void ApplyDamage(float damage)
    {
        hitPoints -= damage;
        if (hitPoints <= 0f)
            Destroy(gameObject);
    }
}
