/*
 * Plays a door's animator when a Player or Enemy crosses its trigger, choosing the DoorIn or
 * DoorOut animation from the door field.
 */
using UnityEngine;

public class ah_Doors : MonoBehaviour
{
    public Animator Anim;
    public Door door;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Enemy"))
        {
            PlayAnim();
        }
    }


    /// <summary>
    /// Leaving runs the same PlayAnim as entering, so the animator bools end up the same.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Enemy"))
        {
            PlayAnim();
        }
    }

    public void PlayAnim()
    {
        // The two bools are always set as opposites; DoorClosed changes neither.
        if (door == Door.DoorIn)
        {
            Anim.SetBool("DoorIn", true);
            Anim.SetBool("DoorOut", false);
        }
        else if (door == Door.DoorOut)
        {
            Anim.SetBool("DoorOut", true);
            Anim.SetBool("DoorIn", false);
        }
    }

    public enum Door
    {
        DoorIn,
        DoorOut,
        DoorClosed
    }
}
