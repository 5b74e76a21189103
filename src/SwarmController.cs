/*
 * At Start, lists the SwarmObjects under it, links each back here and gives it a random gender;
 * RemoveSwarmObject drops one from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwarmController : MonoBehaviour {
	public float maxMovementVelocity = 5;
	public float MaxMovementVelocity { get { return maxMovementVelocity; } }
	public List<SwarmObject> swarmObjects = new List<SwarmObject>();

	void Start() {
		foreach (SwarmObject swarmObject in GetComponentsInChildren<SwarmObject>()) {
			swarmObjects.Add(swarmObject);
			swarmObject.SetSwarmController(this);
			// Range(0, 2) yields 0 or 1.
			swarmObject.SetGender(Random.Range(0, 2) == 0);
		}
	}

	public void RemoveSwarmObject(SwarmObject swarmObject) {
		swarmObjects.Remove(swarmObject);
	}
}
