/*
 * Holds the level's time allowance; EndLevel stops the clock by setting timeScale to zero.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager> {
	public float timeAvailable = 60;
	public float TimeAvailable { get { return timeAvailable; } }

	public void EndLevel() {
		Time.timeScale = 0;
	}
}
