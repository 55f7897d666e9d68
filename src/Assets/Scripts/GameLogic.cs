using UnityEngine;

/*
This script runs a how the game operates, and many of the checks for game logic variables.
It uses static variables when checking data, so the data doesn't have to be exposed in the inspector, 
while still being accessible. this is only for debugging. It also handles things like score, 
the displaying of the scoretext, and a few other operations.
*/

[System.Serializable]
public class GameLogic : MonoBehaviour {
	
	public static bool isDebug = false;
	
	/// <summary>
	/// These statics are shared between scripts and outlive scene loads, so Start resets them for
	/// each game.
	/// </summary>
	public static bool alive = true;
	public static bool invincible = true;
	public static bool rewind = false;
	public static bool haveRewind = false;
	
	public static float movementMultiplier = 1;
	public float speedIncrease = 0.001f;
	public float rewindLength = 1.5f;

	
	public static Vector2 wrapMin;
	public static Vector2 wrapMax;
	
	public TextMesh scoreTextfield;
	public TextMesh highScoreTextfield;
	public GameObject retryText;
	public Transform retryTextSpawnPosition;
	public string highScorePrefix;
	public string noScoreText;
	
	public float powerUpSpawnYPosition;
	
	public GameObject[] powerUp;
	
	private float score = 0;

	//the bpm of the game
	public static float bpm = 110.0f;
	
	private bool retrySpawned;
	
	public int maxSecsSpawnPowerUp;
	public int minSecsSpawnPowerUp;
	private float secsSpawnPowerUp;
	private float secsSpawnPowerUpCounter;
	
	public static bool wallToShrink = false;
	/// <summary>
	/// Score needed at each difficulty to unlock the next one. With three entries, unlocking can
	/// only reach difficulty 3.
	/// </summary>
	public static int[] scoreToUnlockNext = new int[] { 20, 40, 60};
	
	public GameObject unlockText;
	public Transform unlockTextSpawnPosition;
	
	
	private bool ableToUnlock;
	private int currentDifficulty;
	
	private bool hasUnlocked;
	
	private float onLoadHighScore;
	
	public float[] difficultyStartMovementMultiplier;
	public string[] difficultyNames;
	
	public AudioSource unlockedSound;
	
	private int currentSpawn;
	
		
	public void Awake(){
		
	}
	
	public void Start () {
	
		QualitySettings.antiAliasing = 2;
	
		//finds the floor and assigns the min/max values based on the floor's position and scale
		GameObject floorObject = GameObject.Find("Floor");
		
		Debug.Log("floorObject scale is: " + floorObject.transform.lossyScale);
		
		// Wrap bounds are half the floor's world scale; a floor with x scale 40 wraps from -20 to
		// 20.
		wrapMin = new Vector2 (-(floorObject.transform.lossyScale.x / 2), -(floorObject.transform.lossyScale.z / 2));
		
		Debug.Log("wrapMin is: " + wrapMin);
		
		wrapMax = new Vector2 (floorObject.transform.lossyScale.x / 2, floorObject.transform.lossyScale.z / 2);

		Debug.Log("wrapMax is: " + wrapMax);
		
		Vector3 topCenter = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, transform.position.y));
		
		Vector3 bottomRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, transform.position.y));
		
		currentDifficulty = PlayerPrefs.GetInt("Difficulty");
		// Unlocking is only possible while playing the highest unlocked difficulty and while a
		// threshold exists for it.
		var highestUnlockedDifficulty = PlayerPrefs.GetInt("Highest Unlocked Difficulty");
		
		//sees if we can unlock anything
		if ((currentDifficulty == highestUnlockedDifficulty) && (currentDifficulty < scoreToUnlockNext.Length))
			ableToUnlock = true;
			
		if (isDebug == true)
		Debug.Log("Difficulty: " + currentDifficulty);
		if (isDebug == true)
		Debug.Log("Highest Unlocked Level: " + highestUnlockedDifficulty);
		if (isDebug == true)
		Debug.Log("Able to unlck: " + ableToUnlock);
		
		scoreTextfield = (TextMesh)GameObject.Find ("GUIScoreText").GetComponent(typeof(TextMesh));
		
		alive = true;
		invincible = true;
		rewind = false;
		// Every difficulty needs an entry in difficultyStartMovementMultiplier.
		movementMultiplier = difficultyStartMovementMultiplier[PlayerPrefs.GetInt("Difficulty")];
		
		hasUnlocked = false;
		
		// The int overload of Random.Range excludes the maximum, so the delay is a whole number
		// from min to max - 1 seconds.
		secsSpawnPowerUp = Random.Range(minSecsSpawnPowerUp, maxSecsSpawnPowerUp);
		
		wallToShrink = false;
		
		// SetHighScore keys on currentDifficulty, so it must run after currentDifficulty is read
		// above.
		SetHighScore();
		
	}
	
	public void Update () {
	
		Score();
		
		if (alive == true){
			// Speed grows linearly; at 0.001 per second, 60 s adds 0.06 to the multiplier.
			movementMultiplier += speedIncrease * Time.deltaTime;
			
			SpawnPowerUp();
		}
		
		if (alive == false)
			GameOver();
			
		
		//resets high score info
		if (Input.GetButtonUp("Fire2") ==true && isDebug == true){
			PlayerPrefs.DeleteKey("High Score " + currentDifficulty);
			highScoreTextfield.text = noScoreText;
		}
	}
	
	//updates the score variable and the scoretextfield	
	public void Score () {
		
		if (alive == true)
			score += Time.deltaTime;
		
		//rounds the score, and separates it into data for GUI
		int scoreInt = (int)(Mathf.Round(score * 10.0f) / 10.0f);
		// scoreInt rounds to tenths and then truncates, and displayScoreInt is the rounded tenths
		// digit. 12.34 shows as 12.3, and 12.96 shows as 13.0 because Repeat wraps the digit 10
		// back to 0.
		int displayScoreInt = (int)Mathf.Repeat(Mathf.Round(Mathf.Repeat(score, 1)  * 10), 10 );

		scoreTextfield.text = scoreInt + "." + displayScoreInt;		
		

		// onLoadHighScore is fixed at start, so once it is beaten the high score text follows the
		// live score.
		if (score > onLoadHighScore){
			highScoreTextfield.text = highScorePrefix + scoreInt + "." + displayScoreInt;
		}
		
		// The best score is written on every frame after death while this run beats the stored
		// best.
		if (alive == false && score > onLoadHighScore) 
			PlayerPrefs.SetFloat("High Score " + currentDifficulty, (score));
		
	}
	
	public void GameOver () {
		

		// Retry is blocked after an unlock, because the retry prompt is hidden then.
		if (hasUnlocked != true && Input.GetButtonUp("Fire1") == true)
			Application.LoadLevel("game");
			
		if (Input.GetButtonUp("Fire2") == true ){
			Application.LoadLevel("menu");
	
		}
		
		//SpawnReplayButtons
		if (retrySpawned != true){
			// retrySpawned keeps the retry prompt to one copy per game over.
			Instantiate(retryText, new Vector3(retryTextSpawnPosition.position.x, retryTextSpawnPosition.position.y, retryTextSpawnPosition.position.z), retryTextSpawnPosition.rotation);
			retrySpawned = true;
		}
		
		//Unlocks new difficulty if score is high enough
		if (ableToUnlock ==true && score >= scoreToUnlockNext[currentDifficulty] && hasUnlocked == false){
		
			//one time check for unlock, sets that bool to true.
			hasUnlocked = true;
			//says it unlocked something
			unlockedSound.Play();
			
			// Raises the highest unlocked level by one, so difficultyNames needs an entry at
			// currentDifficulty + 1.
			PlayerPrefs.SetInt("Highest Unlocked Difficulty", currentDifficulty + 1);
			//adds a "level unlocked" text
			Instantiate(unlockText, new Vector3(unlockTextSpawnPosition.position.x, unlockTextSpawnPosition.position.y, unlockTextSpawnPosition.position.z), unlockTextSpawnPosition.rotation);
			
			((TextMesh)GameObject.Find ("UnlockText(Clone)").GetComponent(typeof(TextMesh))).text = difficultyNames[currentDifficulty + 1] + " unlocked";
			
			//Turns off retry buttons
			GameObject.Find ("RetryButtons(Clone)/RetrySign").renderer.enabled = false;
			// These lookups depend on the retry prompt spawned above, found by its "(Clone)" name.
			GameObject.Find ("RetryButtons(Clone)/OButton").renderer.enabled = false;
			
			if (isDebug == true)
				Debug.Log("Next level unlocked");
		}
	}
	
	
	//spawns powerUps
	public void SpawnPowerUp () {

		secsSpawnPowerUpCounter += Time.deltaTime;
		
		//When it's ready to spawn the next thing, and there's still things to spawn, spawns in order from the powerUps array
		if (secsSpawnPowerUpCounter >= secsSpawnPowerUp && currentSpawn < powerUp.Length){
			// Each power-up in the array spawns once, in order, at x and z zero.
			Instantiate(powerUp[currentSpawn], new Vector3(0, powerUpSpawnYPosition, 0), transform.rotation);
			secsSpawnPowerUpCounter = 0;
			currentSpawn = currentSpawn + 1;
			}
			//When it's ready to spawn the next thing, and it's the last thing in the powerUps array.  This stops the game from crashing when it runs out of things to spawn.
			else if(secsSpawnPowerUpCounter >= secsSpawnPowerUp && currentSpawn >= powerUp.Length){
			// Once the array is used up, the last power-up repeats at the same interval; the array
			// needs at least one entry.
			Instantiate(powerUp[powerUp.Length -1], new Vector3(0, powerUpSpawnYPosition, 0), transform.rotation);
			secsSpawnPowerUpCounter = 0;
			}
	}
	
	//sets the high score text at the start of the game
	public void SetHighScore () {
		
		// GetFloat returns 0 for a missing key, so a first game at a difficulty shows 0.0.
		float hsPref = PlayerPrefs.GetFloat("High Score " + currentDifficulty);
		
		
		int scoreInt = (int)(Mathf.Round(hsPref * 10.0f) / 10.0f);
		int displayScoreInt = (int)Mathf.Repeat(Mathf.Round(Mathf.Repeat(hsPref, 1)  * 10), 10 );
		
		highScoreTextfield.text = highScorePrefix + scoreInt + "." + displayScoreInt;

		onLoadHighScore = PlayerPrefs.GetFloat("High Score " + currentDifficulty);
		
	}
	
}
