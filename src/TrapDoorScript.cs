/*
 * Opens a trapdoor openDoorDelay seconds after a swarm object hits it from above, playing the open
 * animation and disabling the collider so objects fall through.
 */
using UnityEngine;
using System.Collections;

public class TrapDoorScript : MonoBehaviour {
    public float openDoorDelay = 0.2f;
    private Animator animator;
    private BoxCollider2D boxCollider;

	// Use this for initialization
	void Awake () {
        animator = transform.Find("TrapdoorSprite").GetComponent<Animator>();
        boxCollider = GetComponent<BoxCollider2D>();
	}
	
	// open door
	void OnCollisionEnter2D(Collision2D collision) {
		SwarmObject swarmObj = collision.collider.GetComponent<SwarmObject>();
		if (swarmObj) {
			// When the hitting collider's center is at or above the first contact point, it landed
			// on top rather than striking from below.
			if (collision.collider.transform.position.y >= collision.contacts[0].point.y) {
				StartCoroutine(OpenDoor(openDoorDelay));
			}
		}
	}

	IEnumerator OpenDoor (float delayOpen) {
        yield return new WaitForSeconds(delayOpen);
        MoveDoor(true);
    }

    void MoveDoor(bool openDoor) {
        animator.SetBool("open", openDoor);
        boxCollider.enabled = !openDoor;
    }
}
