/*
 * Shows speech bubbles on a child Canvas. Awake loads the SpeechBubble prefab, places the canvas
 * just in front of the object at 200 by 200, and finds the Sprite/TalkPos anchor. Say then spawns
 * a bubble under that canvas and points it at the anchor.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BoxCollider2D))]
public class TalkScript : MonoBehaviour {
	private Canvas canvas;
    private GameObject speechBubble;
	private GameObject talkObject;

	void Awake(){
        speechBubble = (GameObject)Resources.Load("SpeechBubble");
        canvas = transform.Find("Canvas").GetComponent<Canvas> ();
		RectTransform rectTransform = canvas.GetComponent<RectTransform> ();
		canvas.transform.localPosition = new Vector3 (0, 0, -0.05f);
		rectTransform.anchoredPosition = new Vector2 (0, 0);
		rectTransform.sizeDelta = new Vector2 (200, 200);
		talkObject = transform.Find ("Sprite/TalkPos").gameObject;   
	}

	public void Say(string message, float speechBubbleDuration = -1f, Rect bubbleRect = default(Rect)){
		// Passing no rect, or default(Rect), gives a 200 by 200 bubble offset to (-10, 10).
		bubbleRect = bubbleRect != default(Rect) ? bubbleRect : new Rect (-10, 10, 200, 200);

        GameObject go = (GameObject)Instantiate(speechBubble);
        go.transform.SetParent(canvas.transform);
        go.transform.Find("Text").GetComponent<Text>().text = message;
		RectTransform rectTransform = go.GetComponent<RectTransform> ();
		rectTransform.transform.localPosition = new Vector3 (0, 0, 0);
		rectTransform.anchoredPosition = new Vector2 (bubbleRect.x, bubbleRect.y);
		rectTransform.sizeDelta = new Vector2 (bubbleRect.width, bubbleRect.height); // make sure our click boundaries are the same as the text box
        go.GetComponent<BoxCollider2D>().size = rectTransform.sizeDelta;
		go.GetComponent<SpeechBubbleScript> ().SetTalker (talkObject);
        // A negative duration, the default, leaves the bubble up, while a duration of 2 destroys
        // it after two seconds.
        if (speechBubbleDuration >= 0) {
            Destroy(go, speechBubbleDuration);
        }
    }

}
