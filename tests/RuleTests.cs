/*
 * Tests of the game's rules, each run from the clean slate the Play constructor leaves. Each test
 * loads a level, drives it with commands such as "left", "fire1" and "wait", then checks scene
 * objects, static game state and PlayerPrefs. Most start a QuietGame so that they can place by
 * hand exactly the walls they need from its removed WallSpawn's prefabs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

//The rules, branches and edges that the features rest on.
public class RuleTests : Play
{
	[Fact]
	public void TheArrowsStopAtEitherEnd()
	{
		OpenSelect();
		Do("left");
		Assert.Equal("Easy", Text("DifficultyTextFront"));
		Assert.False(Shown("LeftButton"));
		// Four presses from Easy, with three expected as the final index, show that a press past
		// the last choice is ignored.
		Do("right", "right", "right", "right");
		Assert.Equal(3, MenuLogic.currentDifficulty);
		Assert.False(Shown("RightButton"));
		Assert.True(Shown("LeftButton"));
	}

	[Fact]
	public void Fire1OnALockedDifficultyStartsNothing()
	{
		OpenSelect();
		// With PlayerPrefs wiped, the second choice is locked, so fire1 must neither change level
		// nor store a Difficulty.
		Do("right", "fire1", "wait 0.1");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("Difficulty"));
	}

	[Fact]
	public void ARandomWallTurnsDeadlyOnlyAfterNoBlockTriggerTime()
	{
		var spawn = QuietGame();
		var block = GameObject.Find("Block").transform;
		var wall = (GameObject)Object.Instantiate(spawn.randomWallPrefab, block.position, Quaternion.Euler(0, 90, 0));
		Do("wait 0.5");
		Assert.True(GameLogic.alive);
		// The wall is put back on the block in case it has moved, so only elapsed time can change
		// the outcome.
		Do("wait 0.6");
		wall.transform.position = block.position;
		Do("wait 0.1");
		Assert.False(GameLogic.alive);
	}

	[Fact]
	public void AFormationHasAsManyWallsAsFitItsSideAndEachGoesAtTheFarEdge()
	{
		Load("game");
		// Without the block's collider, no wall ends the game during the long wait.
		Object.Destroy(Get<Collider>("Block"));
		Do("wait 10.5");
		var formation = All<WallLogicFormation>();
		// A 90° turn about Y gives a rotation.y of about ±0.707, so this tells which side the
		// formation spans.
		var acrossX = Mathf.Abs(Mathf.Abs(formation[0].transform.rotation.y) - 0.707f) < 0.1f;
		Assert.Equal(acrossX ? 5 : 8, formation.Length);
		Do("wait 9");
		Assert.Empty(All<WallLogicFormation>().Intersect(formation));
	}

	[Fact]
	public void RandomWallsWrapAtTheEdgeAndBreakWhenAFormationWallHitsThem()
	{
		var spawn = QuietGame();
		// Starting at z 19.9, this wall should reappear near the opposite edge within 0.2 s.
		var wrapping = (GameObject)Object.Instantiate(spawn.randomWallPrefab, new Vector3(-10, 0.75f, 19.9f), Quaternion.Euler(0, 0, 0));
		var hit = (GameObject)Object.Instantiate(spawn.randomWallPrefab, new Vector3(10, 0.75f, 0), Quaternion.Euler(0, 0, 0));
		Object.Instantiate(spawn.formationWallPrefab, new Vector3(10, 0.75f, 0), Quaternion.Euler(0, 90, 0));
		Do("wait 0.2");
		Assert.InRange(wrapping.transform.position.z, -20, -18);
		Assert.DoesNotContain(hit.GetComponent(typeof(WallLogicRandom)), All<WallLogicRandom>());
		Assert.Single(All<WallLogicRandom>());
	}

	[Fact]
	public void ACollectedPowerUpPlaysShrinksAwayAndDoesItsOwnEffect()
	{
		var spawn = QuietGame();
		var block = GameObject.Find("Block").transform;
		var wall = (GameObject)Object.Instantiate(spawn.randomWallPrefab, new Vector3(10, 0.75f, 10), Quaternion.Euler(0, 0, 0));
		var speed = GameLogic.movementMultiplier;
		// Every power-up prefab is placed on the block at once, so all of them are collected in
		// the same frame and their effects add up.
		var collected = Get<GameLogic>("GameLogic").powerUp.Select(p => ((GameObject)Object.Instantiate(p, block.position, Quaternion.Euler(0, 0, 0))).GetComponent(typeof(PowerUpLogic))).ToList();
		Do("wait 0.1");
		Assert.All(collected, p => Assert.True(p.audio.isPlaying));
		Assert.Equal(speed - 0.25f, GameLogic.movementMultiplier, 2);
		Assert.Equal(0.5f, block.localScale.x);
		Assert.Equal(3, wall.transform.localScale.x);
		Do("wait 1");
		Assert.Empty(All<PowerUpLogic>().Intersect(collected));
	}

	[Fact]
	public void AGameBelowTheBestKeepsIt()
	{
		PlayerPrefs.SetFloat("High Score 0", 50);
		Crash(QuietGame());
		Assert.Equal(50, PlayerPrefs.GetFloat("High Score 0"));
	}

	[Theory]
	[InlineData(0, 1, 21)]
	[InlineData(0, 0, 15)]
	public void NoUnlockBelowTheScoreOrBelowTheHighestUnlocked(int difficulty, int highest, int seconds)
	{
		PlayerPrefs.SetInt("Highest Unlocked Difficulty", highest);
		var spawn = QuietGame(difficulty);
		Do("wait " + seconds);
		Crash(spawn);
		Assert.Equal(highest, PlayerPrefs.GetInt("Highest Unlocked Difficulty"));
		Assert.Null(GameObject.Find("UnlockText(Clone)"));
	}
}
