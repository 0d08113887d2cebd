/*
 * Component with two inspector-hidden fields holding a Renderer and a Transform.
 */
using UnityEngine;

public class T4MBillBObjSC : MonoBehaviour {

	[HideInInspector] public Renderer	Render;
	[HideInInspector] public Transform		Transf;
}
