/*
 * Sets horizontal velocity to direction times maxSpeed, keeping vertical velocity: -0.5 gives
 * -2.5.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class RigidbodyController2DScript : MonoBehaviour {
	public float maxSpeed = 5;

	public void MoveLR(float direction) {
		rigidbody2D.velocity = new Vector2(direction * maxSpeed, rigidbody2D.velocity.y);
	}
}
