using UnityEngine;

/// <summary>
/// Holds no members; everything comes from Singleton&lt;T&gt;.
/// </summary>
public class GameControllerSingleton : Singleton<GameControllerSingleton> {
	// Explicit constructor not required. Singleton<T> constructor called automatically
}
