/*
 * Keeps a guide arrow turned each frame toward one target in an ordered list of targets.
 * NextDirection moves to the next target only when the caller passes the current index, and stops
 * at the last one. SetNextTarget swaps between the first two targets without changing that index.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
    public float speed = 0.5f;

    public bool isDisableArrowObject;

    [Header("1 to Disable in that point")]
    public int[] DisableIndex;

    public GameObject[] totalArrowDirection;

    public GameObject ArrowObject;

    int CurrentArrowDirection;

    Transform TargetPos;

    GameController ref_GC;

    public bool isSwticherPoint;

    // Start is called before the first frame update
    void Start()
    {
        if (ref_GC == null)
        {
            ref_GC = FindObjectOfType<GameController>();
        }
        ArrowObject.SetActive(true);
        // The index starts at 0, so the arrow first faces the first target.
        TargetPos = totalArrowDirection[CurrentArrowDirection].transform;
    }

    // Update is called once per frame
    void Update()
    {
        ArrowObject.transform.LookAt(TargetPos);
    }

    public void NextDirection(int ArrowNumber)
    {
        // Hiding wins over advancing, and the index stays where it is.
        if(isDisableArrowObject && DisableIndex[CurrentArrowDirection] == 1)
        {
            ArrowObject.SetActive(false);
        }
        else
        {
            // Calls with a stale number are ignored; if the current index is 2, NextDirection(1)
            // does nothing.
            if (CurrentArrowDirection == ArrowNumber)
            {
                CurrentArrowDirection++;

                // With 3 targets, advancing from 2 gives 3, which is clamped back to 2.
                CurrentArrowDirection = Mathf.Clamp(CurrentArrowDirection, 0, totalArrowDirection.Length - 1);

                TargetPos = totalArrowDirection[CurrentArrowDirection].transform;
            }
        }
    }

    public void SetNextTarget(int ArrowNumber)
    {
        // Any number other than 0 or 1 leaves the target unchanged.
        if (ArrowNumber == 0)
        {
            TargetPos = totalArrowDirection[1].transform;
        }
        else if (ArrowNumber == 1)
        {
            TargetPos = totalArrowDirection[0].transform;
        }
    }
}
