/*
 * Reports whether a short downward ray from the collider's bottom hits the chosen layers,
 * refreshed each physics step.
 */
using UnityEngine;

public class Groundable2D : MonoBehaviour {
	public LayerMask layers;
	private BoxCollider2D boxCollider;
	public float rayLength = 0.02f;
	public bool Grounded { get; private set; }
	
	void Awake() {
		boxCollider = GetComponent<BoxCollider2D>();
		
	}
	void FixedUpdate () {
		// Collider's bottom edge, centred on the transform's x.
		var position = new Vector2(transform.position.x, transform.position.y + boxCollider.center.y - (boxCollider.size.y)/2);
		var hit =  Physics2D.Raycast(position, new Vector2(0, -1), rayLength, layers.value);
		Grounded = hit.collider != null;
	}
}
