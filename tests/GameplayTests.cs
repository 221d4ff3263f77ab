/*
 * Plays the GameplayScene through typed axis, button and wait commands and checks the player,
 * found by its Player tag. The tests cover the opening shot that follows a guard before freeing
 * the player, movement and turning from the axes with the camera easing after, and a jump that
 * turns the player into a frightened enemy ahead of it. That jump depends on the BButton prompt's
 * Fold state, which unfolds only for such an enemy.
 */
using UnityEngine;
using Xunit;

public class GameplayTests
{
	private static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
	private static Animator Animator(string name) { return Play.Find(name).GetComponent<Animator>(); }

	[Fact]
	public void TheOpeningFollowsTheGuardUntilItsTriggerThenFreesThePlayer()
	{
		Play.Start("GameplayScene");
		CameraController camera = Camera.main.GetComponent<CameraController>();
		// Input is held from the start, yet the player is expected to stay at the origin while the
		// camera still follows the Guard at 0.5 s.
		Play.Type("axis Vertical -1", "wait 0.5");
		Assert.Equal("Guard", camera.target.name);
		Assert.Equal(Vector3.zero, Player.transform.position);

		// By 1 s the camera has passed to the rat and the player moves; the Guard is gone by 3 s.
		Play.Type("wait 0.5");
		Assert.Equal("Rat", camera.target.name);
		Assert.NotEqual(Vector3.zero, Player.transform.position);
		Assert.NotNull(Play.Find("Guard"));
		Play.Type("wait 2");
		Assert.Null(Play.Find("Guard"));
	}

	[Fact]
	public void AxesMoveAndTurnThePlayerDiagonallyAndTheCameraEasesAfter()
	{
		Play.Start("GameplayScene");
		// After the 1 s opening, Horizontal -1 alone is expected to turn the player to a yaw of
		// about 45 degrees.
		Play.Type("wait 1", "axis Horizontal -1", "wait 0.5");
		Assert.InRange(Player.transform.eulerAngles.y, 44.5f, 45.5f);
		Vector3 velocity = Player.GetComponent<Rigidbody>().velocity;
		// Equal x and z at magnitude 2 put each component near 1.41, that is, two over the square
		// root of two.
		Assert.Equal(velocity.x, velocity.z, 1);
		Assert.Equal(2f, velocity.magnitude, 2);
		Assert.True(Animator("Model").GetBool("Walking"));
		Vector3 camera = Camera.main.transform.position;
		Assert.NotEqual(new Vector3(0, 10, -10), camera);

		Play.Type("axis Horizontal 0", "wait 0.1");
		Assert.Equal(Vector3.zero, Player.GetComponent<Rigidbody>().velocity);
		Assert.False(Animator("Model").GetBool("Walking"));
	}

	[Fact]
	public void JumpCopiesAFrightenedEnemyAheadOncePerCooldown()
	{
		Play.Start("GameplayScene");
		Play.Type("wait 0.1");
		Assert.True(Animator("BButton").GetBool("Fold"));
		// The player walks with both axes at -1 for 0.3 s and stops, where the prompt is expected
		// to unfold.
		Play.Type("wait 0.9", "axis Horizontal -1", "axis Vertical -1", "wait 0.3", "axis Horizontal 0", "axis Vertical 0", "wait 0.1");
		Assert.False(Animator("BButton").GetBool("Fold"));

		// Jump is pressed twice in a row. The player takes the Jailer's name and right after holds
		// two direct children, settling to one by 1.1 s with the model at unit scale and afraid.
		Play.Type("press Jump", "press Jump");
		Assert.Equal("Jailer", Player.name);
		Assert.True(Player.GetComponent<ParticleSystem>().isPlaying);
		Assert.NotNull(Play.Find("SFX: transformation"));
		Assert.Equal(2, Models());
		Play.Type("wait 1.1");
		Transform model = Player.transform.FindChild("Model");
		Assert.Equal(1, Models());
		Assert.Equal(new Vector3(1, 1, 1), model.localScale);
		Assert.True(model.GetComponent<Animator>().GetBool("Fear"));
	}

	/// <summary>
	/// Counts the player's direct children by enumerating its Transform.
	/// </summary>
	private static int Models()
	{
		int models = 0;
		foreach (Transform child in Player.transform)
			models++;
		return models;
	}

	[Fact]
	public void OnlyAFrightenedEnemyStraightAheadUnfoldsThePrompt()
	{
		Play.Start("GameplayScene");
		// With the jailer's Fear turned off, walking the same way as the jump test leaves the
		// prompt folded.
		Play.Find("Jailer").GetComponent<Fear>().fear = false;
		Play.Type("wait 1", "axis Horizontal -1", "axis Vertical -1", "wait 0.3", "axis Horizontal 0", "axis Vertical 0", "wait 0.1");
		Assert.True(Animator("BButton").GetBool("Fold"));
		Play.Find("Jailer").GetComponentInChildren<Animator>().SetBool("Fear", true);
		// Even with fear shown on its Animator and moved to (2, 0, 2.2), the jailer still leaves
		// the prompt folded.
		Play.Find("Jailer").transform.position = new Vector3(2, 0, 2.2f);
		Play.Type("wait 0.1");
		Assert.True(Animator("BButton").GetBool("Fold"));
	}
}
