// The start: builds in code what the level's scene and the SpeechBubble prefab would hold, and runs it.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static builders for the level's objects, plus Main, which steps 0.25 s frames until
/// Time.timeScale reaches zero, as GameManager.EndLevel sets it.
/// </summary>
public static class Level {
	/// <summary>
	/// Sensor masks use bit 8 of this index: 1 &lt;&lt; 8 = 256.
	/// </summary>
	public const int GroundLayer = 8;

	public static GameObject Make(string name, GameObject parent, float x, float y, params Type[] components) {
		var go = new GameObject(name, components);
		// Position is set after parenting, so x and y stay relative to the parent; a null parent
		// means the root.
		go.transform.SetParent(parent?.transform);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	// ground, walls and trap doors lie on the layer the creatures sense
	public static GameObject Block(float x, float y, float width, float height) {
		var go = Make("Block", null, x, y, typeof(BoxCollider2D));
		go.layer = GroundLayer;
		// The box is centred on (x, y): Block(0, 0, 20, 1) spans x -10..10 and y -0.5..0.5.
		go.GetComponent<BoxCollider2D>().size = new Vector2(width, height);
		return go;
	}

	public static SwarmObject Creature(SwarmController swarm, float x, float y) {
		var go = Make("Creature", swarm.gameObject, x, y, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AudioSource),
			typeof(RigidbodyController2DScript), typeof(Groundable2D), typeof(Wallable2D), typeof(PlayerInputScript));
		go.GetComponent<Groundable2D>().layers.value = go.GetComponent<Wallable2D>().layers.value = 1 << GroundLayer;
		// Builds Creature/Feet/Body, with the Animator on Feet and the SpriteRenderer on Body.
		Make("Body", Make("Feet", go, 0, 0, typeof(Animator)), 0, 0, typeof(SpriteRenderer));
		// Added last, so its Awake runs once every other component and child exists.
		return go.AddComponent<SwarmObject>();
	}

	public static TrapDoorScript TrapDoor(float x, float y) {
		var go = Block(x, y, 1, 0.2f);
		Make("TrapdoorSprite", go, 0, 0, typeof(Animator));
		return go.AddComponent<TrapDoorScript>();
	}

	public static TalkScript Talker() {
		var speechBubble = Make("SpeechBubble", null, 0, 0, typeof(RectTransform), typeof(BoxCollider2D), typeof(SpeechBubbleScript));
		Make("Text", speechBubble, 0, 0, typeof(Text));
		// As a prefab the bubble's tree is left out of Engine.Live, so it gets no Start or Update
		// and no raycast hits it.
		Resources.prefabs["SpeechBubble"] = speechBubble;
		var go = Make("Talker", null, 0, 0, typeof(BoxCollider2D));
		Make("Canvas", go, 0, 0, typeof(RectTransform), typeof(Canvas));
		Make("TalkPos", Make("Sprite", go, 0, 0), 0, 1);
		return go.AddComponent<TalkScript>();
	}

	// the timer's text
	public static Text Timer(float seconds) {
		new GameObject("GameManager").AddComponent<GameManager>().timeAvailable = seconds;
		return new GameObject("Timer", typeof(Text), typeof(TimerScript)).GetComponent<Text>();
	}

	// as the physics solver would report it
	public static void Collide(SwarmObject creature, Component other, Vector2 point) {
		// Only MonoBehaviours on other's own object receive it, with the creature's box as
		// collider and one contact.
		other.SendMessage("OnCollisionEnter2D", new Collision2D { collider = creature.GetComponent<BoxCollider2D>(), contacts = new[] { new ContactPoint2D(point) } });
	}

	static void Main() {
		Block(0, 0, 20, 1);
		Block(5, 2, 1, 3);
		// Three seconds at 0.25 s a frame end the loop on the twelfth frame.
		var timer = Timer(3);
		var swarm = new GameObject("Swarm").AddComponent<SwarmController>();
		// one walks free, one against the wall, one on the trap door
		var creatures = new[] { Creature(swarm, 0, 1.01f), Creature(swarm, 3.999f, 1.01f), Creature(swarm, -3, 2.61f) };
		var trapDoor = TrapDoor(-3, 2);
		var talker = Talker();
		talker.Say("Hello, swarm!", 1);
		Input.axes["Horizontal"] = 1;
		for (int frame = 0; Time.timeScale > 0; frame++) {
			if (frame == 1) Collide(creatures[2], trapDoor, new Vector2(-3, 2.11f));
			if (frame == 4) {
				creatures[0].BloodyDeath();
				Console.WriteLine("creature 0 dies");
			}
			Engine.Frame(0.25f);
			var bubble = talker.transform.Find("Canvas/SpeechBubble/Text");
			Console.WriteLine("{0}; bubble: {1}; trap door shut: {2}", timer.text, bubble ? bubble.GetComponent<Text>().text : "none", trapDoor.GetComponent<BoxCollider2D>().enabled);
			foreach (var c in creatures) {
				if (c) Console.WriteLine("  creature {0} at {1}, velocity {2}, Grounded {3}, Walled {4}, female {5}", Array.IndexOf(creatures, c),
					c.transform.position, c.rigidbody2D.velocity, c.Groundable.Grounded, c.Wallable.Walled, c.IsFemale);
			}
		}
	}
}
