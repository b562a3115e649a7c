/*
 * Drives touchControl through the Level harness: each test resets saved preferences, loads a level
 * for one can group, replays scripted swipes, key presses and touch counts, then checks the static
 * ball count, the active scoreboards and markers, and what Level.Show records of throws, music and
 * decorations. Start must run first in every test, because Level.Load builds the level from the
 * preferences it writes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each job of touchControl, started and driven as the example does. The engine's state is static,
// so all the tests stand in this one class, which xunit runs one test at a time.
public class LevelTests {
	static void Start (int group, bool sevenBalls = false)
	{
		// Clearing every preference first keeps a seven-ball purchase or group from an earlier
		// test out of this one.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("canGroupId", group);
		if (sevenBalls) {
			PlayerPrefs.SetInt ("7_balls", 1);
		}
		Level.Load ();
	}

	[Theory]
	[InlineData (0, "cricketball", 2)]
	[InlineData (19, "Tennisball", 5)]
	[InlineData (20, "baseball", 1)]
	[InlineData (39, "volleyball", 3)]
	[InlineData (40, "basketball", 0)]
	[InlineData (59, "Football", 6)]
	[InlineData (60, "Fireball", 7)]
	public void LevelStartsWithFiveBallsAndTheGroupsBallAndBackdrop (int group, string ball, int backdrop)
	{
		// Zeroing the time scale first proves that loading sets it back to 1.
		Time.timeScale = 0;
		Start (group);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (5, touchControl.ballCount);
		Assert.True (Level.control.scoreboard1.activeSelf);
		Assert.False (Level.control.scoreboard.activeSelf);
		Assert.Equal (ball + "(Clone)", Level.Ball (true).name);
		Assert.Equal (new Vector3 (0, 0, 5), Level.Ball (true).transform.position);
		// Bits gives one character per backdrop object, so backdrop 2 must read 00100000, with
		// only the third of eight active.
		Assert.Equal (new string ('0', backdrop) + "1" + new string ('0', 7 - backdrop), Level.Bits (Level.control.BG));
	}

	[Fact]
	public void SevenBallPurchaseStartsWithSevenBalls ()
	{
		Start (0, true);
		Assert.Equal (7, touchControl.ballCount);
		Assert.True (Level.control.scoreboard.activeSelf);
		Assert.False (Level.control.scoreboard1.activeSelf);
	}

	[Fact]
	public void LongSwipeUpThrowsTheWaitingBallAndDrawsItsLine ()
	{
		Start (0);
		GameObject ball = Level.Ball (true);
		// The swipe rises 3 world units: the impulse is (3 * speedX, 3 * speedY, 0) on a mass of 1.
		Level.Play ("swipe 300 100 300 400");
		Assert.False (ball.GetComponent<Collider> ().isTrigger);
		Assert.Contains ("thrown (30, 4.5, 0) |", Level.Show ());
		Assert.Equal (4, touchControl.ballCount);
		Assert.NotSame (ball, Level.Ball (true));
		Assert.Equal ("cricketball(Clone)", Level.Ball (true).name);
		// Screen pixels map to world points as ((x - 300) / 100, (y - 300) / 100, 3), so (300,
		// 100) becomes (0, -2, 3) and (300, 400) becomes (0, 1, 3).
		Assert.EndsWith ("line (0, -2, 3) (0, 1, 3)", Level.Show ());
		Assert.Equal (0.001f, GameObject.Find ("LineRenderer").GetComponent<LineRenderer> ().startWidth);

		Level.Play ("space");
		Assert.Equal (3, touchControl.ballCount);
		Assert.Contains ("thrown (30, 4.5, 0) |", Level.Show ());

		// This swipe rises only 100 pixels, one world unit, so the impulse shrinks to (10, 1.5,
		// 0); its 400 pixels of sideways travel do not change the impulse.
		Level.Play ("swipe 100 100 500 200");
		Assert.Equal (2, touchControl.ballCount);
		Assert.Contains ("thrown (10, 1.5, 0) |", Level.Show ());
		Assert.EndsWith ("line (-2, -2, 3) (2, -1, 3)", Level.Show ());
		// The second line reuses the one LineRenderer object rather than adding another.
		Assert.Single (GameObject.scene, g => g.name == "LineRenderer");
	}

	[Fact]
	public void ShortSwipeOrOneDuringTheAnimationThrowsNothing ()
	{
		Start (0);
		// A rise of 60 pixels is too short to throw.
		Level.Play ("swipe 300 100 300 160");
		Assert.Equal (5, touchControl.ballCount);
		// While the waiting ball's animation plays, even a full-length swipe is ignored, and no
		// ball is released.
		Level.Ball (true).GetComponent<Animation> ().isPlaying = true;
		Level.Play ("swipe 300 100 300 400");
		Assert.Equal (5, touchControl.ballCount);
		Assert.Null (Level.Ball (false));
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void MarkersShowTheBallsThrownInTheLayoutInForce (bool sevenBalls)
	{
		Start (0, sevenBalls);
		GameObject[] markers = sevenBalls ? Level.control.ballLeftText : Level.control.ball5LeftText;
		GameObject[] other = sevenBalls ? Level.control.ball5LeftText : Level.control.ballLeftText;
		for (int count = markers.Length; count >= 0; count--) {
			Level.Play ("touch 0");
			Assert.Equal (count, touchControl.ballCount);
			// With five markers and three balls left this reads 11000: one marker lights per ball
			// thrown, starting from the first.
			Assert.Equal (new string ('1', markers.Length - count) + new string ('0', count), Level.Bits (markers));
			Assert.DoesNotContain ('1', Level.Bits (other));
			if (count > 0) {
				Level.Play ("swipe 300 100 300 400");
			}
		}
		// After the last ball none comes to the spawn point, and a swipe throws nothing more.
		Assert.Null (Level.Ball (true));
		Level.Play ("swipe 300 100 300 400");
		Level.Play ("touch 0");
		Assert.Equal (0, touchControl.ballCount);
		Assert.Contains ("thrown (30, 4.5, 0) |", Level.Show ());
	}

	[Theory]
	[InlineData (9, 0, "audio1")]
	[InlineData (10, 0, "audio2")]
	[InlineData (29, 0, "audio3")]
	[InlineData (30, 0, "audio4")]
	[InlineData (49, 0, "audio5")]
	[InlineData (50, 0, "audio6")]
	[InlineData (69, 0, "audio1")]
	[InlineData (12, 1, "none")]
	public void MusicPlaysTheGroupsClipWhileOn (int group, int music, string clip)
	{
		Start (group);
		// Music is written after loading and takes effect on the next frame; 0 plays the group's
		// clip and 1 records none.
		PlayerPrefs.SetInt ("Music", music);
		Level.Play ("touch 0");
		Assert.Contains ("| music " + clip + " |", Level.Show ());
	}

	[Fact]
	public void DecorationAndCanStandFollowTheGroup ()
	{
		Start (5);
		// The group changes mid-level and two empty frames pass before its decoration is checked,
		// and only one clone of it may exist.
		foreach ((int group, string shown) in new[] { (5, "Bulb"), (55, "Gloves_Anim"), (65, "chainAnimation") }) {
			PlayerPrefs.SetInt ("canGroupId", group);
			Level.Play ("touch 0");
			Level.Play ("touch 0");
			Assert.Contains ("| " + shown + " |", Level.Show ());
			Assert.Single (GameObject.scene, g => g.name == shown + "(Clone)");
		}
		foreach (int group in Enumerable.Range (40, 10)) {
			PlayerPrefs.SetInt ("canGroupId", group);
			Level.Play ("touch 0");
			// Within groups 40 to 49, only 40, 45 and 49 show the can stand.
			Assert.Equal (group == 40 || group == 45 || group == 49, Level.control.Canstand.activeSelf);
		}
	}

	[Fact]
	public void ThreeTouchesRestartTheLevelAtTheFullCount ()
	{
		Start (0);
		touchControl first = Level.control;
		Level.Play ("swipe 300 100 300 400");
		// Two touches keep the same control; three replace it with a fresh one.
		Level.Play ("touch 2");
		Assert.Same (first, Level.control);
		Level.Play ("touch 3");
		Assert.NotSame (first, Level.control);
		Assert.Equal (5, touchControl.ballCount);
		Assert.Null (Level.Ball (false));
		// Only one cricket ball remains, so the ball thrown before the restart is gone.
		Assert.Single (GameObject.scene, g => g.name == "cricketball(Clone)");
	}
}
