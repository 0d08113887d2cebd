using UnityEngine;

/// <summary>
/// Points the locator at the target it was given, every frame.
/// </summary>
public class TargetLocator : MonoBehaviour
{
    public GameObject locator;
    Transform target;

    public void setTarget(Transform newTarget, bool show)
    {
        target = newTarget;
        locator.SetActive(show);
    }

    void Update()
    {
        if (target)
        {
            locator.transform.LookAt(target);
        }
    }
}
