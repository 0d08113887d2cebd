using System;
using UnityEngine;

/// <summary>
/// The gun choice at the start of a level; choosing starts the level's clock.
/// </summary>
public class GunSelectionScript : MonoBehaviour
{
    public event Action GunSelectionClicked;

    public void SelectGun()
    {
        if (GunSelectionClicked != null)
        {
            GunSelectionClicked();
        }
    }
}
