/*
 * Assigns a given material to every renderer in AllMat.
 */
using UnityEngine;

public class terroristMaterial : MonoBehaviour {

	public Renderer[] AllMat;

	public void MaterialChange(Material mat){
		foreach (Renderer rend in AllMat)
		{
			rend.material = mat;
		}
	}

}
