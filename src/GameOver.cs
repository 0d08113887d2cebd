/*
 * Exposes one Inspector-assigned GameController reference and defines no behavior.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using UnityEngine;


public class GameOver : MonoBehaviour {
	  
	public GameController GameC;

}
