/*
 * xUnit tests that build small scenes with Level's helpers, step Engine.Frame and check sensing,
 * walking, looks, death, speech bubbles, the timer and trap doors. The constructor empties the
 * engine, zeroes the Horizontal axis and lays ground from x -10 to 10 with its top at 0.5; xUnit
 * makes a new instance per test, so each starts from that scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests {
	SwarmController swarm;

	public JobTests() {
		Engine.Clear();
		Input.axes["Horizontal"] = 0;
		swarm = new GameObject("Swarm").AddComponent<SwarmController>();
		Level.Block(0, 0, 20, 1);
	}

	SwarmObject Creature(float x, float y) => Level.Creature(swarm, x, y);
	Animator Feet(SwarmObject creature) => creature.transform.Find("Feet").GetComponent<Animator>();

	[Fact]
	public void Grounding() {
		// Bottoms at 0.51 and 0.55 over the 0.5 ground: the 0.01 gap is expected to count as
		// grounded, 0.05 not; the third stands on a layer-0 block outside the mask.
		var grounded = Creature(0, 1.01f).Groundable;
		var tooHigh = Creature(2, 1.05f).Groundable;
		var onUnmasked = Creature(8, 2.01f).Groundable;
		Level.Block(8, 1, 1, 1).layer = 0;
		Engine.Frame(0.1f);
		Assert.True(grounded.Grounded && !tooHigh.Grounded && !onUnmasked.Grounded);
	}

	[Fact]
	public void WallSensing() {
		Level.Block(5, 2, 1, 3);
		// Right edge 4.499 against the wall's left side 4.5, and left edge 5.501 against its right
		// side 5.5.
		var right = Creature(3.999f, 1.01f).Wallable;
		var left = Creature(6.001f, 1.01f).Wallable;
		var twoRays = Creature(9.999f, 1.01f).Wallable;
		twoRays.numberRaycasts = 2;
		// This block spans y 0.91..1.11, only part of the creature's height; with two rays the
		// test expects no wall.
		Level.Block(11, 1.01f, 1, 0.2f);
		Engine.Frame(0.1f);
		Assert.True(right.WalledRight && !right.WalledLeft && right.Walled && left.WalledLeft && !left.WalledRight && !twoRays.Walled);
	}

	[Fact]
	public void Walking() {
		var body = Creature(0, 3).rigidbody2D;
		body.velocity = new Vector2(0, -1);
		Input.axes["Horizontal"] = -0.5f;
		Engine.Frame(0.1f);
		// -0.5 times maxSpeed 5 gives -2.5; the vertical -1 is kept.
		Assert.Equal(new Vector2(-2.5f, -1), body.velocity);
	}

	[Fact]
	public void Looks() {
		var creature = Creature(0, 1.01f);
		void Check() {
			Assert.Matches(creature.IsFemale ? "00[123]$" : "00[456]$", creature.transform.Find("Feet/Body").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(creature.IsFemale ? 2 : 0, Feet(creature).GetInteger("FeetColor"));
		}
		Engine.Frame(0.1f);
		Check();
		creature.SetGender(!creature.IsFemale);
		Check();
	}

	[Fact]
	public void Animation() {
		var feet = Feet(Creature(0, 1.01f));
		Input.axes["Horizontal"] = -0.5f;
		Engine.Frame(0.1f);
		// The feet are expected to run at 0.5, the axis's magnitude, and back at 1 once it is
		// zero.
		Assert.True(feet.GetBool("Grounded") && feet.speed == 0.5f);
		Input.axes["Horizontal"] = 0;
		Engine.Frame(0.1f);
		Assert.Equal(1, feet.speed);
	}

	[Fact]
	public void Death() {
		var creature = Creature(0, 1.01f);
		Engine.Frame(0.1f);
		creature.Die();
		Assert.Empty(swarm.swarmObjects);
		Engine.Frame(0.1f);
		Assert.False(creature);
	}

	[Fact]
	public void BloodyDeath() {
		var creature = Creature(0, 1.01f);
		Engine.Frame(0.1f);
		creature.rigidbody2D.velocity = new Vector2(3, 0);
		creature.BloodyDeath();
		Assert.True(creature.rigidbody2D.gravityScale == 0 && creature.rigidbody2D.velocity.x == 0 && creature.audio.isPlaying);
		Assert.False(swarm.swarmObjects.Contains(creature) || Feet(creature).GetBool("Alive"));
		// After a 0.5 s frame Body is gone while the creature stays; 0.1 s later the creature goes
		// too.
		Engine.Frame(0.5f);
		Assert.True(creature && !creature.transform.Find("Feet/Body"));
		Engine.Frame(0.1f);
		Assert.False(creature);
	}

	[Fact]
	public void Speech() {
		var talker = Level.Talker();
		talker.Say("Hi", 1, new Rect(1, 2, 30, 40));
		var bubble = (RectTransform)talker.transform.Find("Canvas/SpeechBubble");
		Assert.Equal("Hi", bubble.Find("Text").GetComponent<Text>().text);
		Assert.Equal(new Vector2(1, 2), bubble.anchoredPosition);
		Assert.Equal(new Vector2(30, 40), bubble.GetComponent<BoxCollider2D>().size);
		Assert.Equal("TalkPos", bubble.GetComponent<SpeechBubbleScript>().Talker.name);
		Engine.Frame(1);
		Assert.False(bubble);
		talker.Say("Stay");
		bubble = (RectTransform)talker.transform.Find("Canvas/SpeechBubble");
		Assert.Equal(new Vector2(200, 200), bubble.sizeDelta);
		Engine.Frame(60);
		// Without a duration the bubble outlasts 60 s; a click destroys it only on the next frame,
		// when the routine pass runs.
		bubble.SendMessage("OnMouseDown", null);
		Assert.True(bubble);
		Engine.Frame(0.1f);
		Assert.False(bubble);
	}

	[Fact]
	public void LevelTimer() {
		var text = Level.Timer(1);
		Engine.Frame(0.25f);
		// 1 - 0.25 = 0.75, shown with two decimals; at zero the level ends and timeScale becomes
		// 0.
		Assert.Equal("Time Remaining: 0.75", text.text);
		Engine.Frame(0.75f);
		Assert.Equal("Time Remaining: 0.00", text.text);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TrapDoor() {
		var trapDoor = Level.TrapDoor(0, 3);
		var hitFromBelow = Level.TrapDoor(4, 3);
		// Bottom 3.11 meets the door top 3.1 from above; below, top 2.89 meets the door bottom
		// 2.9; only the first door opens, on the second frame.
		Level.Collide(Creature(0, 3.61f), trapDoor, new Vector2(0, 3.11f));
		Level.Collide(Creature(4, 2.39f), hitFromBelow, new Vector2(4, 2.9f));
		var door = trapDoor.GetComponent<BoxCollider2D>();
		Engine.Frame(0.1f);
		Assert.True(door.enabled);
		Engine.Frame(0.1f);
		Assert.False(door.enabled || !trapDoor.transform.Find("TrapdoorSprite").GetComponent<Animator>().GetBool("open"));
		Assert.True(hitFromBelow.GetComponent<BoxCollider2D>().enabled);
	}
}
