using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour {
	private Text timeText;

	public float Time {
		get { 
			// Counts down from the level's allowance; goes negative once time runs out.
			return Singleton<GameManager>.Instance.TimeAvailable - UnityEngine.Time.timeSinceLevelLoad;
		}
	}

	// Use this for initialization
	void Awake(){
		timeText = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update(){
		// Runs every frame while time is at or below zero, so EndLevel may be called more than
		// once.
		if (Time <= 0) {
			Singleton<GameManager>.Instance.EndLevel();
		}

		timeText.text = "Time Remaining: " + Time.ToString("n2");
	}
}
