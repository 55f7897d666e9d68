// The levels "menu" and "game", as Unity's scenes make them: the objects that carry the scripts of src/,
// with their field values. Art is a blank placeholder: a renderer's colour, a clip's name and length.
using System;
using System.Linq;
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Names are indexed by difficulty 0 to 3, and the last one breaks over two lines. The NoBreak
	/// copy below holds the same names on one line and is what GameLogic receives.
	/// </summary>
	static readonly string[] difficultyNames = { "Easy", "Normal", "Hard", "Very\nHard" };
	static readonly string[] difficultyNamesNoBreak = { "Easy", "Normal", "Hard", "Very Hard" };
	/// <summary>
	/// One colour per difficulty. The same array object goes to the menu's colorScheme and to the
	/// floor's colorLevels, so changing an element changes both.
	/// </summary>
	static readonly Color[] difficultyColors = { new Color(0.2f, 0.8f, 0.3f), new Color(0.2f, 0.5f, 0.9f), new Color(0.9f, 0.6f, 0.1f), new Color(0.9f, 0.2f, 0.2f) };
	static readonly Color[] lockedColors = { new Color(0.3f, 0.4f, 0.3f), new Color(0.3f, 0.3f, 0.4f), new Color(0.4f, 0.4f, 0.3f), new Color(0.4f, 0.3f, 0.3f) };

	/// <summary>
	/// These prefab objects are made once in Register, before the first level load, and handed to
	/// scripts in both levels.
	/// </summary>
	static GameObject zoomBlock, tailBlock, retryButtons, unlockText, wallRandom, wallFormation;
	static GameObject[] powerUps;

	//Makes the prefabs, before any level is loaded, then registers the levels in build order.
	public static void Register()
	{
		zoomBlock = Make("ZoomBlock", typeof(ZoomBlockLogic), typeof(Renderer));
		var zoom = Get<ZoomBlockLogic>(zoomBlock);
		zoom.scaleSpeed = 0.02f;
		zoom.rotationSpeed = 90;
		zoom.fadeSpeed = 0.5f;
		zoom.startingAlpha = 1;

		tailBlock = Make("TailBlock", typeof(TailblockLogic), typeof(Renderer));
		Get<TailblockLogic>(tailBlock).fadeAmount = 1.5f;
		Get<TailblockLogic>(tailBlock).minFade = 0.1f;

		retryButtons = Make("RetryButtons");
		Text("RetrySign", "Fire1: retry  Fire2: menu").transform.parent = retryButtons.transform;
		Make("OButton", typeof(Renderer)).transform.parent = retryButtons.transform;
		unlockText = Text("UnlockText", "").gameObject;

		// Two AudioSources are added; indexes 0 and 1 below take them as the spawn sound and the
		// break sound, in that order.
		wallRandom = Make("WallRandom", typeof(WallLogicRandom), typeof(AudioSource), typeof(AudioSource), typeof(Renderer), typeof(Collider));
		// A collider is a unit box scaled by lossyScale, so this wall's trigger box is 6 wide, 1
		// high and 0.5 deep.
		wallRandom.transform.localScale = new Vector3(6, 1, 0.5f);
		var wallSounds = Get<WallLogicRandom>(wallRandom).GetComponents(typeof(AudioSource));
		((AudioSource)wallSounds[0]).clip = new AudioClip("wall-spawn", 0.3f);
		((AudioSource)wallSounds[1]).clip = new AudioClip("wall-break", 0.3f);
		Get<WallLogicRandom>(wallRandom).shrinkX = 3;

		wallFormation = Make("WallFormation", typeof(WallLogicFormation), typeof(AudioSource), typeof(Renderer), typeof(Collider));
		wallFormation.transform.localScale = new Vector3(6, 1, 0.5f);
		Get<WallLogicFormation>(wallFormation).spawnSound = new[] { new AudioClip("formation-1", 0.5f), new AudioClip("formation-2", 0.5f) };

		// The tests see power-ups appear in this array's order. Each prefab gets exactly one of
		// the flags below, by its index.
		powerUps = new[] { PowerUp("SlowDown"), PowerUp("ShrinkBlock"), PowerUp("ShrinkWalls") };
		Get<PowerUpLogic>(powerUps[0]).isSlowDown = true;
		Get<PowerUpLogic>(powerUps[1]).isBlockShrink = true;
		Get<PowerUpLogic>(powerUps[2]).isWallShrink = true;

		// Build order makes menu index 0 and game index 1, so Program's LoadLevel(0) opens the
		// menu. Player.Load runs each builder after killing the old level's objects and before
		// sending Awake.
		Player.AddLevel("menu", Menu);
		Player.AddLevel("game", Game);
	}

	static void Menu()
	{
		Make("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
		Text("TitleText", "Press Fire1");
		var menu = Get<MenuLogic>(Make("Menu", typeof(MenuLogic), typeof(AudioSource), typeof(AudioSource)));
		var sounds = menu.GetComponents(typeof(AudioSource));
		menu.difficultySelectSFX = (AudioSource)sounds[0];
		menu.difficultySelectSFX.clip = new AudioClip("menu-move", 0.2f);
		menu.selectionSFX = (AudioSource)sounds[1];
		menu.selectionSFX.clip = new AudioClip("menu-select", 0.3f);
		menu.colorScheme = difficultyColors;
		menu.lockedColor = lockedColors;
		menu.difficultyNames = difficultyNames;
		menu.difficultyNamesNoBreak = difficultyNamesNoBreak;
		menu.difficultyTextFront = Text("DifficultyTextFront", "");
		menu.difficultyTextBack = Text("DifficultyTextBack", "");
		menu.levelDetailsText = Text("LevelDetailsText", "");
		menu.menuItemLockedName = "Locked";
		menu.lockedTextSize = 1;
		menu.unlockedTextSize = 2;
		menu.topScoreText = "Top score: ";
		menu.unlockNeededText = " to unlock";
		menu.noScoreText = "No score yet";
		Make("LeftButton", typeof(Renderer));
		Make("RightButton", typeof(Renderer));
		Make("OButton", typeof(Renderer));
		var block = Get<MenuBlockLogic>(Make("MenuBlock", typeof(MenuBlockLogic), typeof(Renderer)));
		block.rotationSpeed = 45;
		block.zoomBlock = zoomBlock;
		block.zoomBlockSpawnDelay = 1.2f;
		block.zoomBlockZOffset = -1;
	}

	static void Game()
	{
		var camera = Make("Main Camera", typeof(Camera), typeof(CameraMusicPulse));
		camera.transform.position = new Vector3(0, 20, 0);
		// A 90-degree turn about x points the camera straight down from y 20. That is why Print
		// and the tests read positions as x and z.
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		Get<CameraMusicPulse>(camera).bpm = GameLogic.bpm;
		Get<CameraMusicPulse>(camera).cameraSize = 22;
		Get<CameraMusicPulse>(camera).rotateFactorZ = 2;

		var floor = Make("Floor", typeof(Renderer), typeof(ColorController));
		// The floor spans x -30 to 30 and z -20 to 20, the bounds the tests use for edge walls and
		// for wrapping.
		floor.transform.localScale = new Vector3(60, 1, 40);
		Get<ColorController>(floor).colorLevels = difficultyColors;

		var block = Make("Block", typeof(BlockLogic), typeof(Renderer), typeof(AudioSource), typeof(Collider));
		// The block's height of 0.75 matches powerUpSpawnYPosition, so a power-up spawned at the
		// centre overlaps the block's box.
		block.transform.position = new Vector3(0, 0.75f, 0);
		Get<AudioSource>(block).clip = new AudioClip("hit", 1);
		Get<BlockLogic>(block).tailBlock = tailBlock;
		Get<BlockLogic>(block).tailBlockSpwawnDelay = 0.05f;
		Get<BlockLogic>(block).scaleOfShrunkBlock = 0.5f;

		var score = Text("GUIScoreText", "", typeof(GUITextLogic), typeof(ObjectMusicPulse));
		score.transform.position = new Vector3(-26, 1, 18);
		Get<GUITextLogic>(score.gameObject).color = new Color(1, 0.3f, 0.3f);
		Get<ObjectMusicPulse>(score.gameObject).scaleAmount = 0.01f;
		var highScore = Text("HighScoreText", "", typeof(GUITextLogic));
		highScore.transform.position = new Vector3(20, 1, 18);

		var logic = Get<GameLogic>(Make("GameLogic", typeof(GameLogic), typeof(AudioSource)));
		logic.unlockedSound = Get<AudioSource>(logic.gameObject);
		logic.unlockedSound.clip = new AudioClip("unlocked", 1.5f);
		logic.highScoreTextfield = highScore;
		logic.highScorePrefix = "Best: ";
		logic.noScoreText = "No best yet";
		logic.retryText = retryButtons;
		logic.retryTextSpawnPosition = Make("RetryTextSpawn").transform;
		logic.retryTextSpawnPosition.position = new Vector3(0, 3, -4);
		logic.unlockText = unlockText;
		logic.unlockTextSpawnPosition = Make("UnlockTextSpawn").transform;
		logic.unlockTextSpawnPosition.position = new Vector3(0, 3, 4);
		logic.powerUp = powerUps;
		logic.powerUpSpawnYPosition = 0.75f;
		logic.minSecsSpawnPowerUp = 1;
		logic.maxSecsSpawnPowerUp = 3;
		logic.speedIncrease = 0.01f;
		// There is one start multiplier per difficulty, indexed like difficultyColors; for
		// example, difficulty 1 starts at 1.25.
		logic.difficultyStartMovementMultiplier = new[] { 1, 1.25f, 1.5f, 1.75f };
		logic.difficultyNames = difficultyNamesNoBreak;

		var walls = Get<WallSpawn>(Make("WallSpawn", typeof(WallSpawn)));
		walls.randomWallPrefab = wallRandom;
		walls.formationWallPrefab = wallFormation;

		var music = Make("Music", typeof(BGMController), typeof(AudioController));
		var bgm = Get<BGMController>(music);
		bgm.sectionA = new[] { new AudioClip("A1", 4), new AudioClip("A2", 4) };
		bgm.sectionB = new[] { new AudioClip("B1", 4), new AudioClip("B2", 4) };
		bgm.sectionC = new[] { new AudioClip("C1", 4), new AudioClip("C2", 4) };
		bgm.menuSectionA = new AudioClip("menu-A", 4);
		bgm.menuSectionB = new AudioClip("menu-B", 8);
		// A 600-second clip keeps isPlaying true for 600 seconds of game time after Play, unless
		// Stop is called.
		Get<AudioSource>(music).clip = new AudioClip("song", 600);
		Get<AudioSource>(music).Play();
	}

	static GameObject PowerUp(string name)
	{
		var o = Make(name, typeof(PowerUpLogic), typeof(Renderer), typeof(AudioSource), typeof(Collider));
		var powerUp = Get<PowerUpLogic>(o);
		powerUp.rotationSpeed = 90;
		powerUp.availableTime = 5;
		powerUp.reduceMovementMultiplierBy = 0.25f;
		powerUp.collectedSound = new AudioClip("power-up", 1);
		powerUp.scaleAmount = 2;
		return o;
	}

	/// <summary>
	/// TextMesh and Renderer are added before any extra scripts, and the mesh comes back with its
	/// text already set.
	/// </summary>
	static TextMesh Text(string name, string text, params Type[] scripts)
	{
		var mesh = Get<TextMesh>(Make(name, new[] { typeof(TextMesh), typeof(Renderer) }.Concat(scripts).ToArray()));
		mesh.text = text;
		return mesh;
	}

	/// <summary>
	/// One component is added per listed type, in order, so a type listed twice gives the object
	/// two of it.
	/// </summary>
	static GameObject Make(string name, params Type[] components)
	{
		var o = new GameObject(name);
		foreach (var type in components)
			o.AddComponent(type);
		return o;
	}

	static T Get<T>(GameObject o) where T : Component => (T)o.GetComponent(typeof(T));
}
