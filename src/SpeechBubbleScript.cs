/*
 * A bubble that records its talker and destroys its own object when clicked.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class SpeechBubbleScript : MonoBehaviour {
	public GameObject Talker { get; private set; }

	public void SetTalker(GameObject talker) {
		Talker = talker;
	}

	void OnMouseDown() {
		Destroy(gameObject);
	}
}
