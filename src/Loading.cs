using UnityEngine;

/// <summary>
/// The loading screen; while one exists the menu ignores Escape and Back.
/// </summary>
public class Loading : MonoBehaviour
{
}
