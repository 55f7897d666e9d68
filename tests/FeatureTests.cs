/*
 * Plays the game through the host's command words ("fire1", "right", "wait S"), with one test per
 * feature a player meets, from the title screen to the debug keys. Each test seeds PlayerPrefs or
 * GameLogic's statics before it loads a level. It then steps time with waits, or with Player.Frame
 * directly, and checks object names, texts, shown renderers, PlayerPrefs and GameLogic's statics.
 * Names ending in "(Clone)" are copies of the prefabs that Levels.Register makes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

//One test for each thing that the game offers a player, in the order that a player meets them.
public class FeatureTests : Play
{
	[Fact]
	public void TitleFire1OpensTheHighestUnlockedDifficulty()
	{
		// Unlocking difficulty 1 before the menu loads means the select opens on index 1, which
		// difficultyNames gives as "Normal".
		PlayerPrefs.SetInt("Highest Unlocked Difficulty", 1);
		Load("menu");
		Do("fire1");
		Assert.NotNull(GameObject.Find("TitleText"));
		// The title is still there right after Fire1 and gone 0.3 seconds later, so it leaves over
		// time rather than in the same frame.
		Do("wait 0.3");
		Assert.Null(GameObject.Find("TitleText"));
		Assert.Equal("Normal", Text("DifficultyTextFront"));
		Assert.Equal("No score yet", Text("LevelDetailsText"));
		Assert.True(Shown("LeftButton") && Shown("RightButton") && Shown("OButton"));
	}

	[Fact]
	public void BrowseShowsUnlockedThenLockedThenUnknownDifficulties()
	{
		// "High Score 0" is difficulty 0's best, and the select shows it with one decimal place.
		PlayerPrefs.SetFloat("High Score 0", 12.3f);
		OpenSelect();
		var menu = Get<MenuLogic>("Menu");
		Assert.Equal("Top score: 12.3", Text("LevelDetailsText"));
		Assert.Equal(menu.colorScheme[0], MenuLogic.currentColor);
		// Nothing unlocks index 1 here, because GetInt returns 0 for an unset key. One step right
		// therefore lands on a locked entry, which hides OButton and takes lockedColor[1].
		Do("right", "wait 0.1");
		Assert.Equal("Locked", Text("DifficultyTextFront"));
		Assert.Equal("20 in Easy to unlock", Text("LevelDetailsText"));
		Assert.False(Shown("OButton"));
		Assert.Equal(menu.lockedColor[1], MenuLogic.currentColor);
		// Index 2 is two past the highest unlocked difficulty, and its details show only "?".
		Do("right");
		Assert.Equal("?", Text("LevelDetailsText"));
	}

	[Fact]
	public void Fire1StartsTheGameAtTheChosenDifficulty()
	{
		PlayerPrefs.SetInt("Highest Unlocked Difficulty", 1);
		OpenSelect();
		Do("fire1", "wait 0.1");
		Assert.Equal("game", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Difficulty"));
		// The value 1.25 is difficultyStartMovementMultiplier[1], the multiplier for the chosen
		// difficulty 1.
		Assert.Equal(1.25f, GameLogic.movementMultiplier, 2);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Fire2InTheSelectReloadsTheMenuAndInDebugWipesProgress(bool debug)
	{
		// isDebug is static, so each case sets it before the menu loads.
		GameLogic.isDebug = debug;
		PlayerPrefs.SetFloat("High Score 0", 12);
		OpenSelect();
		Do("fire2", "wait 0.1");
		Assert.Equal("Press Fire1", Text("TitleText"));
		Assert.Equal(!debug, PlayerPrefs.HasKey("High Score 0"));
	}

	[Fact]
	public void MenuBlockSpinsAndSpawnsGrowingFadingZoomBlocks()
	{
		OpenSelect();
		var turn = GameObject.Find("MenuBlock").transform.rotation;
		// After 1.5 seconds the 1.2-second zoomBlockSpawnDelay has passed once, so Single expects
		// exactly one zoom block and fails on zero or two.
		Do("wait 1.5");
		Assert.NotEqual(turn, GameObject.Find("MenuBlock").transform.rotation);
		var zoom = All<ZoomBlockLogic>().Single();
		Assert.True(zoom.transform.localScale.x > 1);
		Assert.InRange(zoom.renderer.material.color.a, 0.5f, 0.99f);
		Assert.Equal(MenuLogic.currentColor.g, zoom.renderer.material.color.g);
	}

	[Fact]
	public void BlockBlinksThenTurnsLeavesAFadingTailAndWraps()
	{
		QuietGame();
		var block = GameObject.Find("Block");
		var shown = new HashSet<bool>();
		// The loop collects the block's renderer state over 30 frames of 1/60 s. Seeing both true
		// and false means it blinked.
		for (var i = 0; i < 30; i++)
		{
			Player.Frame(1 / 60f);
			shown.Add(block.renderer.enabled);
		}
		Assert.Equal(2, shown.Count);
		Do("wait 1.5");
		Assert.True(block.renderer.enabled);
		Assert.False(GameLogic.invincible);
		// The stick is held right for one frame. Moving 4 to 6 units in the next 0.5 seconds means
		// a speed of 8 to 12 units a second.
		Do("right");
		var x = block.transform.position.x;
		Do("wait 0.5");
		Assert.InRange(block.transform.position.x - x, 4, 6);
		var tail = All<TailblockLogic>().First();
		Assert.True(tail.transform.localScale.x < 1 && tail.renderer.material.color.a < 1);
		// The floor ends at x 30. Placing the block at 29.9 and finding it below x -28 a tenth of
		// a second later shows it wrapped to the far edge.
		block.transform.position = new Vector3(29.9f, 0.75f, block.transform.position.z);
		Do("wait 0.1");
		Assert.True(block.transform.position.x < -28);
	}

	[Fact]
	public void RandomWallsFadeInAtTheFourEdgesThenAFormationSweepsIn()
	{
		Load("game");
		// Without its collider the block cannot meet a wall, so the round lasts long enough for
		// walls to pile up.
		Object.Destroy(Get<Collider>("Block"));
		Do("wait 0.6");
		var walls = All<WallLogicRandom>();
		// The test expects one wall at each edge, just inside the floor's half sizes of 30 on x
		// and 20 on z.
		Assert.Equal(4, walls.Length);
		Assert.Contains(walls, w => w.transform.position.z < -19);
		Assert.Contains(walls, w => w.transform.position.z > 19);
		Assert.Contains(walls, w => w.transform.position.x < -29);
		Assert.Contains(walls, w => w.transform.position.x > 29);
		// An alpha between 0.01 and 0.5 means the walls are still fading in.
		Assert.All(walls, w => Assert.InRange(w.renderer.material.color.a, 0.01f, 0.5f));
		Do("wait 9");
		Assert.NotEmpty(All<WallLogicFormation>());
	}

	[Fact]
	public void MeetingAFormationWallEndsTheGame()
	{
		var spawn = QuietGame();
		Do("wait 1");
		Crash(spawn);
		Assert.False(GameLogic.alive);
		Assert.True(Get<AudioSource>("Block").isPlaying);
		Assert.False(Get<AudioSource>("Music").isPlaying);
		var score = GameObject.Find("GUIScoreText");
		Assert.Equal(2, score.transform.position.y);
		Assert.Equal(Get<GUITextLogic>("GUIScoreText").color, score.renderer.material.color);
		Assert.True(Shown("RetryButtons(Clone)/RetrySign"));
		var at = GameObject.Find("Block").transform.position;
		// After the crash the block holds still, which the test checks by its unchanged position
		// half a second later.
		Do("wait 0.5");
		Assert.Equal(at, GameObject.Find("Block").transform.position);
	}

	[Fact]
	public void PowerUpsSpawnAtTheCentreInOrderSpinAndExpire()
	{
		QuietGame();
		Do("wait 0.5", "right");
		var order = new List<PowerUpLogic>();
		// Over 500 frames (about 8.3 seconds), each power-up is recorded the first frame it
		// exists, because Except drops those already listed.
		for (var i = 0; i < 500; i++)
		{
			Player.Frame(1 / 60f);
			order.AddRange(All<PowerUpLogic>().Except(order));
		}
		Assert.Equal(new[] { "SlowDown(Clone)", "ShrinkBlock(Clone)", "ShrinkWalls(Clone)", "ShrinkWalls(Clone)" }, order.Take(4).Select(p => p.name));
		Assert.Equal(new Vector3(0, 0.75f, 0), order[0].transform.position);
		Assert.NotEqual(Quaternion.Euler(0, 0, 0), order[3].transform.rotation);
		// By the end the first power-up is gone; its availableTime is 5 seconds.
		Assert.DoesNotContain(order[0], All<PowerUpLogic>());
	}

	[Fact]
	public void ScoreCountsAndANewBestIsSavedAndShownInTheMenu()
	{
		PlayerPrefs.SetFloat("High Score 0", 2);
		var spawn = QuietGame();
		Do("wait 1.4");
		Assert.Equal("1.5", Text("GUIScoreText"));
		Assert.Equal("Best: 2.0", Text("HighScoreText"));
		Do("wait 2");
		// Once the score passes the seeded best of 2, the best text follows the current score.
		Assert.Equal("Best: " + Text("GUIScoreText"), Text("HighScoreText"));
		Crash(spawn);
		var score = Text("GUIScoreText");
		// The precision argument 1 compares the saved best with the shown score to one decimal
		// place.
		Assert.Equal(float.Parse(score, System.Globalization.CultureInfo.InvariantCulture), PlayerPrefs.GetFloat("High Score 0"), 1);
		Do("fire2", "fire1", "wait 0.3");
		Assert.Equal("Top score: " + score, Text("LevelDetailsText"));
	}

	[Fact]
	public void AfterAGameFire1PlaysTheSameDifficultyAgainAndFire2GoesToTheMenu()
	{
		PlayerPrefs.SetInt("Highest Unlocked Difficulty", 1);
		var spawn = QuietGame(1);
		Crash(spawn);
		Do("fire1", "wait 0.1");
		Assert.True(GameLogic.alive);
		Assert.Null(GameObject.Find("RetryButtons(Clone)"));
		// The value 1.25 again confirms that the retry kept difficulty 1.
		Assert.Equal(1.25f, GameLogic.movementMultiplier, 2);
		Crash(spawn);
		Do("fire2", "wait 0.1");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void AGamePastTheScoreAtTheHighestUnlockedDifficultyUnlocksTheNext()
	{
		var spawn = QuietGame();
		// Twenty seconds reaches the "20 in Easy to unlock" mark, so the crash unlocks difficulty
		// 1.
		Do("wait 20");
		Crash(spawn);
		Assert.Equal(1, PlayerPrefs.GetInt("Highest Unlocked Difficulty"));
		Assert.True(Get<AudioSource>("GameLogic").isPlaying);
		Assert.Equal("Normal unlocked", Text("UnlockText(Clone)"));
		// While the unlock text shows, the retry sign and button stay hidden, and Fire1 does not
		// start a new round.
		Assert.False(Shown("RetryButtons(Clone)/RetrySign") || Shown("RetryButtons(Clone)/OButton"));
		Do("fire1", "wait 0.1");
		Assert.False(GameLogic.alive);
	}

	[Fact]
	public void MusicPlaysSectionsAThenBThenCAgainAndTheMenuSectionsAfterAGame()
	{
		var spawn = QuietGame();
		var song = Get<AudioSource>("Music");
		Do("wait 0.5");
		Assert.Equal("", Music());
		var sections = "";
		for (var i = 0; i < 4; i++)
		{
			Do("wait 4");
			// Every 4 seconds, one section clip's length, the first letter of the playing clip's
			// name is appended; "ABCC" means section C repeats.
			sections += Music()[0];
		}
		Assert.Equal("ABCC", sections);
		Assert.True(song.isPlaying);
		Assert.Equal(Get<AudioController>("Music").startingPitch, song.pitch);
		Crash(spawn);
		Assert.False(song.isPlaying);
		Assert.Equal("menu-A", Music());
		// menu-A lasts 4 seconds, so 4.2 seconds later menu-B is playing.
		Do("wait 4.2");
		Assert.Equal("menu-B", Music());
	}

	/// <summary>
	/// Joins the clip names of the playing AudioSources named "Temporary Music Clip". It returns ""
	/// when none are playing.
	/// </summary>
	static string Music() => string.Join(",", All<AudioSource>().Where(a => a.name == "Temporary Music Clip" && a.isPlaying).Select(a => a.clip.name));

	[Fact]
	public void CameraAndScorePulseWithTheBeatAndTheFloorTakesTheDifficultysColour()
	{
		// The floor's colour is checked against colorLevels[2], the entry for difficulty 2.
		QuietGame(2);
		var camera = Get<Camera>("Main Camera");
		var score = GameObject.Find("GUIScoreText").transform;
		var sizes = new List<float>();
		var scales = new List<float>();
		for (var i = 0; i < 30; i++)
		{
			Player.Frame(1 / 60f);
			sizes.Add(camera.orthographicSize);
			scales.Add(score.localScale.x);
		}
		Assert.True(sizes.Max() - sizes.Min() > 0.5f);
		Assert.True(scales.Max() - scales.Min() > 0.05f);
		Assert.NotEqual(Quaternion.Euler(90, 0, 0), camera.transform.rotation);
		Assert.Equal(Get<ColorController>("Floor").colorLevels[2], GameObject.Find("Floor").renderer.material.color);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void InDebugFire2DuringPlayDeletesThisDifficultysBest(bool debug)
	{
		GameLogic.isDebug = debug;
		// Both bests are seeded, and only difficulty 1's best, the one being played, is removed in
		// debug.
		PlayerPrefs.SetFloat("High Score 0", 30);
		PlayerPrefs.SetFloat("High Score 1", 30);
		QuietGame(1);
		Do("fire2");
		Assert.Equal(!debug, PlayerPrefs.HasKey("High Score 1"));
		Assert.True(PlayerPrefs.HasKey("High Score 0"));
		Assert.Equal(debug ? "No best yet" : "Best: 30.0", Text("HighScoreText"));
	}
}
