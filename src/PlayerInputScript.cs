/*
 * Feeds the horizontal input axis to the controller's sideways movement each physics step.
 */
using UnityEngine;

[RequireComponent(typeof(RigidbodyController2DScript))]
public class PlayerInputScript : MonoBehaviour {
	private RigidbodyController2DScript controller;
	void Start () {
		controller = GetComponent<RigidbodyController2DScript>();
	}
	

	void Update () {
		
	}
	void FixedUpdate() {
		// Axis value lies in -1..1.
		controller.MoveLR(Input.GetAxis("Horizontal"));
	}
}
