/*
 * Checks each level's scoring rule by playing it through the host. Levels place things at random,
 * so tests first read the level's script (its numbers, tags and texts) and then aim presses at the
 * right index. The "set", "tap", "drag", "collide" and "leave" commands move objects, touch screen
 * points and raise contacts directly, so an outcome can be forced instead of waited for. Each test
 * reads the result from the shared MainScript.score.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Each level's scoring rule, played through the host.
public class LevelTests
{
	/// <summary>
	/// Unlike Game.Open, Game.Play leaves the level running, so the commands given here can score
	/// straight away, and the level's script is returned for reading its layout.
	/// </summary>
	static T Start<T>(int level, params string[] commands) where T : UnityEngine.Object
	{
		Game.Start();
		Game.Play(level, commands);
		return Game.Get<T>();
	}

	[Fact]
	public void Level2ScoresEachTapOnceStarted()
	{
		Game.Start();
		Game.Open(2);
		// A tap before the start button scores nothing; after it, both tap targets score one each.
		Game.Do("press Level2.PressDurk");
		Assert.Equal(0, MainScript.score);
		Game.Do("press MainScript.PressStart", "press Level2.PressDurk", "press Level2.PressLight");
		Assert.Equal(2, MainScript.score);
	}

	[Fact]
	public void Level3ScoresTheSmallestNumberOnly()
	{
		var level = Start<Level3>(3, "wait 0.1");
		// Pressing the largest number scores nothing, while the smallest scores 1.
		Game.Do("press Level3.PressCube " + Array.IndexOf(level.Array, level.Array.Max()));
		Assert.Equal(0, MainScript.score);
		Game.Do("press Level3.PressCube " + Array.IndexOf(level.Array, level.Array.Min()));
		Assert.Equal(1, MainScript.score);
	}

	[Fact]
	public void Level4ScoresAMatchedPair()
	{
		var level = Start<Level4>(4, "wait 0.1");
		// Finds the first of buttons 1 to 23 with the same tag as button 0, which makes the pair.
		int pair = Enumerable.Range(1, 23).First(i => level.bttn[i].tag == level.bttn[0].tag);
		Game.Do("press Level4.PressClick Level4.bttn[0]", "press Level4.PressClick Level4.bttn[" + pair + "]");
		Assert.Equal(1, MainScript.score);
	}

	[Fact]
	public void Level5ScoresBlueCubesOnly()
	{
		// A red cube moved under the tap point scores nothing; retagged blue, the same tap scores
		// and hides the cube.
		Start<Level5>(5, "set Level5.cube[0] tag red", "set Level5.cube[0] position 2 2 -1", "tap 2 2");
		Assert.Equal(0, MainScript.score);
		Game.Do("set Level5.cube[0] tag blue", "tap 2 2");
		Assert.Equal(1, MainScript.score);
		Assert.False(Game.Get<Level5>().cube[0].activeSelf);
	}

	[Fact]
	public void Level6ScoresTheTargetNumberAndNeverDealsAZero()
	{
		var level = Start<Level6>(6, "wait 0.1");
		// Each of 150 deals is answered by pressing the cube whose text equals the target, and no
		// cube may ever show "0".
		for (int deal = 0; deal < 150; deal++)
		{
			Assert.DoesNotContain(level.textCube, t => t.text == "0");
			Game.Do("press Level6.PressClick " + Array.FindIndex(level.textCube, t => t.text == level.textMain.text));
		}
		Assert.Equal(150, MainScript.score);
	}

	[Fact]
	public void Level7ScoresATapOnTheCube()
	{
		Start<Level7>(7, "tap 0 0");
		Assert.Equal(1, MainScript.score);
		// A tap at (−3, −3) misses the cube, so the score stays 1.
		Game.Do("tap -3 -3");
		Assert.Equal(1, MainScript.score);
	}

	[Fact]
	public void Level8ScoresAPathTracedToTheFinish()
	{
		var level = Start<Level8>(8, "wait 0.1");
		// The path is 14 tiles long when cube14 lies nearer than z = 10, otherwise 9 tiles.
		int last = level.cube14.position.z < 10 ? 14 : 9;
		for (int i = 1; i <= last; i++)
		{
			// Off the tile's centre, away from the objects that the scene leaves at the origin.
			var tile = GameObject.Find("Pl" + i).transform.position;
			Game.Do(FormattableString.Invariant($"tap {tile.x} {tile.y + (tile.y < 0 ? -0.45f : 0.45f)}"));
		}
		Assert.Equal(1, MainScript.score);
	}

	[Fact]
	public void Level9EndsWhenAllFiveCubesHaveFallen()
	{
		// All five cubes fall within about 2 seconds, which ends the level early and opens Result.
		Start<Level9>(9, "wait 1");
		Assert.Equal("level9", Scenes.Name);
		Game.Do("wait 1");
		Assert.Equal("Result", Scenes.Name);
	}

	[Fact]
	public void Level10ScoresTheNumbersInOrderAndPushesEachGroupOnResume()
	{
		var level = Start<Level10>(10, "wait 0.1");
		// Pressing 2 before 1 scores nothing; 1 then 2 scores 2.
		Game.Do("press Level10.PressClick " + Array.IndexOf(level.NumberArray, 2));
		Assert.Equal(0, MainScript.score);
		Game.Do("press Level10.PressClick " + Array.IndexOf(level.NumberArray, 1), "press Level10.PressClick " + Array.IndexOf(level.NumberArray, 2));
		Assert.Equal(2, MainScript.score);

		Game.Do("press MainScript.PressPause");
		// Each resume pushes the groups by different amounts: Cube[0] changes by −0.0002 / 60 and
		// Cube[5] by −0.003 / 60, checked to six places.
		float first = level.Cube[0].GetComponent<Rigidbody2D>().velocity.x, second = level.Cube[5].GetComponent<Rigidbody2D>().velocity.x;
		Game.Do("press MainScript.PressPause");
		Assert.Equal(-0.0002f / 60, level.Cube[0].GetComponent<Rigidbody2D>().velocity.x - first, 6);
		Assert.Equal(-0.003f / 60, level.Cube[5].GetComponent<Rigidbody2D>().velocity.x - second, 6);
	}

	[Fact]
	public void Level11PushesThePlankTheWaySwipedAndScoresAtTheFinish()
	{
		var level = Start<Level11>(11);
		var plank = level.Planka.GetComponent<Rigidbody2D>();
		// Gravity is switched off so that only the swipes move the plank: an upward drag gives it
		// upward speed and a downward one brings it to rest.
		plank.gravityScale = 0;
		Game.Do("drag 0 -5 0 -3 0.5");
		float up = plank.velocity.y;
		Assert.True(up > 0);
		Game.Do("wait 2", "drag 0 -3 0 -5 0.5");
		Assert.Equal(0, plank.velocity.y, 3);

		Game.Do("collide finish22 Level11.Planka", "wait 0.1");
		Assert.Equal(1, MainScript.score);
		// Reaching the finish scores 1 and puts the plank back at y ≈ −6.4.
		Assert.Equal(-6.4f, level.Planka.transform.position.y, 1);
	}

	[Fact]
	public void Level12ScoresEachCubeFlickedOffTheScreen()
	{
		// A quick drag from (4, 4) to (6, 4) throws the cube off the screen, which scores 1.
		Start<Level12>(12, "wait 0.1", "set Level12.cube[0] position 4 4 -1", "drag 4 4 6 4 0.1", "wait 0.2");
		Assert.Equal(1, MainScript.score);
	}

	[Fact]
	public void Level13ScoresTheTargetForAnExactSum()
	{
		var level = Start<Level13>(13, "wait 0.1");
		int target = int.Parse(level.textMain.text);
		int[] numbers = level.textCube.Select(t => int.Parse(t.text)).ToArray();
		// Tries every non-empty subset of the 15 numbers, from mask 1 to 32767, with bit i
		// choosing numbers[i]; mask 5, binary 101, sums numbers[0] and numbers[2].
		int subset = Enumerable.Range(1, (1 << 15) - 1).First(m => Enumerable.Range(0, 15).Where(i => (m >> i & 1) == 1).Sum(i => numbers[i]) == target);
		foreach (int i in Enumerable.Range(0, 15).Where(i => (subset >> i & 1) == 1))
			Game.Do("press Level13.PressClick " + i);
		// An exact sum scores the target itself, not 1.
		Assert.Equal(target, MainScript.score);
	}

	[Fact]
	public void Level14MovesTheBlockOnlyOnceStarted()
	{
		Game.Start();
		// Opened without starting, the right button leaves the block still; once started, the same
		// press sends it right.
		Game.Open(14);
		var block = Game.Get<Level14>().Cube.GetComponent<Rigidbody2D>();
		Game.Do("press Level14.PressClickRight");
		Assert.Equal(0, block.velocity.x);
		Game.Do("press MainScript.PressStart", "press Level14.PressClickRight");
		Assert.True(block.velocity.x > 0);
	}

	[Fact]
	public void Level15ScoresEachPairInOrder()
	{
		// The stray presses 2, 0, 0 score nothing; then 1 completes 0 and 1, and 3 completes 2 and
		// 3, giving 2.
		Start<Level15>(15, "wait 0.1", "press Level15.PressClick 2", "press Level15.PressClick 0", "press Level15.PressClick 0");
		Assert.Equal(0, MainScript.score);
		Game.Do("press Level15.PressClick 1", "press Level15.PressClick 2", "press Level15.PressClick 3");
		Assert.Equal(2, MainScript.score);
	}

	[Fact]
	public void Level16ScoresTheNumberAfterExactlyThatManyTaps()
	{
		var level = Start<Level16>(16, "wait 0.1");
		int number = level.number;
		// The score is given only a second after the last tap, and then equals the number tapped.
		Game.Do(Enumerable.Repeat("press Level16.PressClick", number).ToArray());
		Assert.Equal(0, MainScript.score);
		Game.Do("wait 1");
		Assert.Equal(number, MainScript.score);
	}

	[Fact]
	public void Level17ScoresOncePerFullOrder()
	{
		var level = Start<Level17>(17, "wait 0.1");
		// Presses the buttons showing 1 to 5 in order; PressClickOn takes a one-based index, hence
		// the + 1.
		Game.Do(Enumerable.Range(1, 5).Select(n => "press Level17.PressClickOn " + (Array.IndexOf(level.NumberArray, n) + 1)).ToArray());
		Game.Do("wait 0.5");
		Assert.Equal(1, MainScript.score);
	}

	[Fact]
	public void Level18ScoresALandedCubeByItsDistanceFromTheCentre()
	{
		// A cube dropped by the tap and landing on the plank at its centre scores 8.
		Start<Level18>(18, "wait 1.8", "tap 0 0", "collide Level18.go[0] Level18.Planka", "wait 0.1");
		Assert.Equal(8, MainScript.score);
	}

	[Fact]
	public void Level19ScoresALoopBackToTheFirstCell()
	{
		// Buttons 0 to 14 trace the path without scoring; button 15 returns to the first cell and
		// scores 1.
		Start<Level19>(19, Enumerable.Range(0, 15).Select(i => "press Level19.PressBtn " + i).ToArray());
		Assert.Equal(0, MainScript.score);
		Game.Do("press Level19.PressBtn 15");
		Assert.Equal(1, MainScript.score);
	}

	[Fact]
	public void Level20ScoresRedCubesFirst()
	{
		var level = Start<Level20>(20, "wait 0.1");
		// A pink cube pressed while a red one is left scores nothing, and the red one scores 1.
		Game.Do("press Level20.PressImg " + Array.FindIndex(level.cube, c => c.tag == "pink"));
		Assert.Equal(0, MainScript.score);
		Game.Do("press Level20.PressImg " + Array.FindIndex(level.cube, c => c.tag == "red"));
		Assert.Equal(1, MainScript.score);
	}

	[Fact]
	public void Level21ScoresACubeTappedInFlight()
	{
		var level = Start<Level21>(21, "wait 1");
		var cube = level.cube.First(c => c.activeSelf);
		// After a second an active cube is still above y = −7.82, so it is in flight when tapped.
		Assert.True(cube.transform.position.y > -7.82f);
		Game.Tap(cube);
		Assert.Equal(1, MainScript.score);
		Assert.False(cube.activeSelf);
	}

	[Fact]
	public void Level22ScoresTheSmallestNumber()
	{
		Start<Level22>(22, "wait 0.1");
		int smallest = Array.IndexOf(Level22.Number, Level22.Number.Min());
		Game.Do("press Level22.PressClick " + Array.IndexOf(Level22.Number, Level22.Number.Max()), "press Level22.PressClick " + smallest);
		Assert.Equal(1, MainScript.score);
		// The pressed cell ends up holding the array's new largest number.
		Assert.Equal(Level22.Number.Max(), Level22.Number[smallest]);
	}

	[Fact]
	public void Level23ScoresAReleaseOnTheCircleOfTheShownColour()
	{
		// All seven circles are moved away to (0, 5) so that only the circle put at the origin is
		// under the tap.
		var level = Start<Level23>(23, Enumerable.Range(0, 7).Select(i => "set Level23.circle[" + i + "] position 0 5").ToArray());
		// The next colour, (thisNumber + 1) % 7, is used as the wrong circle; for thisNumber 6
		// that is circle 0.
		Game.Do("set Level23.circle[" + (level.thisNumber + 1) % 7 + "] position 0 0", "tap 0 0");
		Assert.Equal(0, MainScript.score);
		Game.Do("set Level23.circle[" + (level.thisNumber + 1) % 7 + "] position 0 5", "set Level23.circle[" + level.thisNumber + "] position 0 0", "tap 0 0");
		Assert.Equal(1, MainScript.score);
	}

	[Fact]
	public void Level24ScoresEachLinePassedAndStopsWhileTheCubeTouchesOne()
	{
		var level = Start<Level24>(24, "wait 5");
		Assert.Equal(0, MainScript.score);
		// After 5 seconds one or two lines are showing and none has been passed yet.
		Assert.InRange(level.line.Count(l => l.activeSelf), 1, 2);
		int i = Array.FindIndex(level.line, l => l.activeSelf);
		Game.Do("collide Level24.mainCube Level24.line[" + i + "]", "wait 1");
		// While the cube touches a line the speed is 0 and the line stops moving; once they part,
		// 8 seconds of movement passes at least one line.
		Assert.Equal(0, Level24.speed);
		float y = level.line[i].transform.position.y;
		Game.Do("wait 1");
		Assert.Equal(y, level.line[i].transform.position.y);
		Game.Do("leave Level24.mainCube Level24.line[" + i + "]", "wait 8");
		Assert.True(MainScript.score > 0);
	}

	[Fact]
	public void Level25ScoresAShapeFlickedToItsSide()
	{
		var level = Start<Level25>(25, "wait 0.1");
		// The shape whose tag matches tagright is flicked to the right; the same flick made during
		// a pause scores nothing.
		int shape = Array.FindIndex(level.fig, f => f.tag == level.tagright);
		Game.Do("set Level25.fig[" + shape + "] position 0 0 -1", "drag 0 0 5 0 0.1", "wait 1.5");
		Assert.Equal(1, MainScript.score);
		Game.Do("press MainScript.PressPause", "set Level25.fig[" + shape + "] position 0 0 -1", "drag 0 0 5 0 0.1", "press MainScript.PressPause", "wait 1.5");
		Assert.Equal(1, MainScript.score);
	}

	[Fact]
	public void Level26ScoresEachButtonWithTheTarget()
	{
		Game.Start();
		Game.Open(26);
		// Starting level 26 must not throw, and pressing the cube whose text matches the target
		// scores 1.
		var said = Game.Do("press MainScript.PressStart", "wait 0.1");
		Assert.DoesNotContain("Exception", said);
		var level = Game.Get<Level26>();
		Game.Do("press Level26.PressClick " + Array.FindIndex(level.textCube, t => t.text == level.textMain.text));
		Assert.Equal(1, MainScript.score);
	}

	[Fact]
	public void Level27DropsAPieceOnATapKeepsSpawningAndScoresAtTheFinish()
	{
		Start<Level27>(27, "wait 1", "tap 0 0");
		// Finds the active falling pieces by their coliderfor27 component among all objects the
		// player holds.
		Func<GameObject[]> pieces = () => Player.Objects.Where(o => o.activeSelf && o.GetComponent<coliderfor27>() != null).ToArray();
		var first = pieces().Single();
		float x = first.transform.position.x;
		Game.Do("wait 0.3");
		// The dropped piece keeps its x and falls below y = 4.1 within 0.3 seconds.
		Assert.Equal(x, first.transform.position.x);
		Assert.True(first.transform.position.y < 4.1f);

		// A landed piece moves to layer 18 and new pieces keep coming, six active after 7 seconds;
		// reaching the finish scores 1 and clears them all.
		Game.Do("collide coliderfor27[6] floor", "wait 7");
		Assert.Equal(18, first.layer);
		Assert.Equal(6, pieces().Length);
		Game.Do("collide coliderfor27[7] finish", "wait 0.1");
		Assert.Equal(1, MainScript.score);
		Assert.Empty(pieces());
	}

	[Fact]
	public void Level28ScoresAPieceLandedOnOneOfItsColour()
	{
		Start<Level28>(28, "wait 0.1", "collide collider28[1] floor", "wait 0.1");
		Func<GameObject[]> pieces = () => Player.Objects.Where(o => o.activeSelf && o.GetComponent<collider28>() != null).ToArray();
		GameObject first = pieces()[0], second = pieces()[1];
		// Giving the next piece the landed piece's tag and letting them touch scores 1 and removes
		// both of the first two pieces.
		Game.Do("set collider28[2] tag " + first.tag, "collide collider28[2] collider28[1]", "wait 0.1");
		Assert.Equal(1, MainScript.score);
		Assert.DoesNotContain(first, pieces());
		Assert.DoesNotContain(second, pieces());
	}

	[Fact]
	public void Level29ScoresACubeFlickedAcross()
	{
		// A fast drag from (−1.5, −2) to (5, 0) throws the cube across and scores 1.
		Start<Level29>(29, "drag -1.5 -2 5 0 0.1", "wait 0.1");
		Assert.Equal(1, MainScript.score);
	}

	[Fact]
	public void Level30ScoresAReleaseByTheBand()
	{
		// A release with the piece at y = −1 scores 10, one at y = 3.4 scores 1 more, and a
		// release while paused scores nothing.
		Start<Level30>(30, "set Level30.go position 0 -1", "tap 0 0");
		Assert.Equal(10, MainScript.score);
		Game.Do("set Level30.go position 0 3.4", "tap 0 0");
		Assert.Equal(11, MainScript.score);
		Game.Do("press MainScript.PressPause", "set Level30.go position 0 -1", "tap 0 0");
		Assert.Equal(11, MainScript.score);
	}
}
