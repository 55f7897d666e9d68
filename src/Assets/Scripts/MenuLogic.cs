using UnityEngine;
using System.Collections;

//the the main script handles the menu system

[System.Serializable]
public class MenuLogic : MonoBehaviour {

	//creates an array of colours used.
	public Color[] colorScheme;
	//used to determine which colour is being shown
	private int colorSchemeIndex = 0;
	private int colorSchemeIndexOld = 0;
	
	//a delay for timing the color shift
	public float colorShiftDelay;
	private float colorShiftDelayTimer = 0;
	
	/// <summary>
	/// Static so MenuBlockLogic can read it; Awake sets it false on every menu load.
	/// </summary>
	public static bool difficultySelect = false;
	
	public static Color currentColor;

	
	public GameObject difficultyTextPrefab;
	public string[] difficultyNames;
	public string[] difficultyNamesNoBreak;
	public TextMesh difficultyTextFront;
	public TextMesh difficultyTextBack;
	
	private bool menuLeft = false;
	private bool menuRight = false;
	
	private bool difficultyUpdate = false;
	
	public static int currentDifficulty;
	
	public Color[] lockedColor;
	
	//Will be set to the difficulty that's highest unlocked in Awake below.
	private int highestUnlockedDifficulty;
	
	//Will have its name and size changed based on lock status
	private string menuItemName;
	public string menuItemLockedName;
	
	//These will decide depending on locked status, how big the text is.
	public int lockedTextSize;
	public int unlockedTextSize;
	
	public AudioSource difficultySelectSFX;
	public AudioSource selectionSFX;
	
	public TextMesh levelDetailsText;
	
	public string topScoreText;
	public string unlockNeededText;
	public string noScoreText;
	
	public void Start () {

		QualitySettings.antiAliasing = 2;
		
	}
	
	public void Awake (){
		// The arrows start hidden, and DifficultyMenu shows them once difficulty select opens.
		GameObject.Find("LeftButton").renderer.enabled = false;
		GameObject.Find("RightButton").renderer.enabled = false;
	
		levelDetailsText.text = string.Empty;
		
		// On first run the key is written as 0, so the menu and GameLogic's unlock check read the
		// same value.
		if(!PlayerPrefs.HasKey("Highest Unlocked Difficulty")){
			PlayerPrefs.SetInt("Highest Unlocked Difficulty", 0);
			highestUnlockedDifficulty = 0;
			
			if (GameLogic.isDebug ==true)
				Debug.Log("Player prefs Highest Unlocked Difficulty created with value: " + highestUnlockedDifficulty);
		}
		
		else if (PlayerPrefs.HasKey("Highest Unlocked Difficulty")){
			highestUnlockedDifficulty = PlayerPrefs.GetInt("Highest Unlocked Difficulty");
			
			if (GameLogic.isDebug ==true)
				Debug.Log("Highest Difficulty: " + highestUnlockedDifficulty);
		}
		
		// The colour index starts at the highest unlocked difficulty and steps with
		// currentDifficulty.
		colorSchemeIndex = highestUnlockedDifficulty;
		
		currentColor = colorScheme[colorSchemeIndex];
		
		//Press the start button to get into the difficulty select menu
		difficultySelect = false;
	}
	
	
	public void Update () {
		
		
		//makes sure correct color is being shown
		
		if (difficultySelect == false )
			StartCoroutine(StartMenu());
		if (difficultySelect == true)
			ColorShift();
			
		if (difficultySelect ==true)
		DifficultyMenu();
		
	//This is used to reset playerprefs if needed.
	if (difficultySelect == true && Input.GetButtonUp("Fire2")){
		// PlayerPrefs are cleared only in debug; otherwise Fire2 just reloads scene 0.
		if (GameLogic.isDebug ==true)
			PlayerPrefs.DeleteAll();
		Application.LoadLevel(0);
		}
		
		}
	
	//Waits for Fire1 to open the difficulty select menu.
	
	public IEnumerator StartMenu () {
		
		// Started on every frame before selection, but only the frame where Fire1 is released
		// acts. The switch waits 0.2 s so the select sound starts first.
		if (Input.GetButtonUp("Fire1") && difficultySelect == false){
			selectionSFX.Play();
			yield return new WaitForSeconds(0.2f);
			difficultySelect = true;
			Destroy (GameObject.Find("TitleText"));
			// Selection opens on the highest unlocked difficulty.
			currentDifficulty = highestUnlockedDifficulty;
			difficultyUpdate = true;

		}
		
	}
	
	
	//The difficulty selection menu. Based on state of highest difficulty unlocked.
	public void DifficultyMenu () {
		

		//if right movement on stick, sets the menuRight bool so this doesn't fire repeatedly.
		if (Input.GetAxis("Horizontal") > 0.2f || Input.GetButtonUp("D-Right") == true){
			// A move is armed on the tilt and applied only once the axis reads exactly 0, so one
			// push moves one step. Right stops at difficultyNames.Length - 1 and left stops at 0.
			menuRight = true;
			menuLeft = false;

		}
		//if left movement on stick, sets the menuLeft bool so this doesn't fire repeatedly.
		if (Input.GetAxis("Horizontal") < -0.2f || Input.GetButtonDown("D-Left") == true){
			menuRight = false;
			menuLeft = true;
	
		}
		
		//changes corresponding settings if left or right, and moving stick back to neutral position.
		//also prevents the index from going out of the array and crashing.
		if(menuRight == true && Input.GetAxis("Horizontal") == 0 && Input.GetButtonUp("D-Right") == false && currentDifficulty < difficultyNames.Length-1){
			menuRight = false;
			currentDifficulty = currentDifficulty + 1;
			colorSchemeIndex = colorSchemeIndex + 1;
			difficultyUpdate = true;
			difficultySelectSFX.Play();
		}
		
		if(menuLeft == true && Input.GetAxis("Horizontal") == 0 && Input.GetButtonDown("D-Left") == false && currentDifficulty > 0){
			menuLeft = false;
			currentDifficulty = currentDifficulty - 1;
			colorSchemeIndex = colorSchemeIndex - 1;
			difficultyUpdate = true;
			difficultySelectSFX.Play();

		}
		
		//when fire1 pressed loads the game. It will set the game difficulty by using playerprefs
		if(Input.GetButtonUp("Fire1") && currentDifficulty <= highestUnlockedDifficulty){
			// Only unlocked levels can start; GameLogic and ColorController read Difficulty in the
			// game scene.
			PlayerPrefs.SetInt("Difficulty", currentDifficulty);
			Application.LoadLevel("game");
			difficultySelect = false;
		}
		
		// The text is rebuilt only when the selection changes.
		if (difficultyUpdate ==true){
			
			//Set's text based on locked or not.  Also changes the size of the text as needed.
			if (currentDifficulty <= highestUnlockedDifficulty){
				menuItemName = difficultyNames[currentDifficulty];
				difficultyTextBack.characterSize = unlockedTextSize;
				difficultyTextFront.characterSize = unlockedTextSize;
				//enables the replay button because it's a selectable level
				GameObject.Find("OButton").renderer.enabled = true;
				
				//Checks to see if the player has played at the selected difficulty before, and displays the highscore if true.
				if (PlayerPrefs.HasKey("High Score " + currentDifficulty)){
					float hsPref = PlayerPrefs.GetFloat("High Score " + currentDifficulty);
					
					// Uses the same tenths rounding as the in-game score, so 12.34 shows as 12.3.
					levelDetailsText.text = topScoreText + (int)(Mathf.Round(hsPref * 10.0f) / 10.0f) + "." + Mathf.Repeat(Mathf.Round(Mathf.Repeat(hsPref, 1)  * 10), 10 );
				}
				
				//Checks to see if player has played level before.  If false it display's the noScoreText.
				if (!PlayerPrefs.HasKey("High Score " + currentDifficulty)){
					levelDetailsText.text = noScoreText;
				}
			}
			else if (currentDifficulty > highestUnlockedDifficulty){
				// The next locked level shows the score needed at the level before it, from
				// scoreToUnlockNext[currentDifficulty - 1]; levels further on show "?".
				menuItemName = menuItemLockedName;
				difficultyTextBack.characterSize = lockedTextSize;
				difficultyTextFront.characterSize = lockedTextSize;
				//then disables the replay button due to being locked.
				GameObject.Find("OButton").renderer.enabled = false;
				
				//says what score is needed to unlock the level, with text being the next bit
				if (currentDifficulty == highestUnlockedDifficulty + 1)
					levelDetailsText.text = GameLogic.scoreToUnlockNext[currentDifficulty -1] + " in " + difficultyNamesNoBreak[currentDifficulty -1] + unlockNeededText;
			
				
				if (currentDifficulty > highestUnlockedDifficulty + 1)
					levelDetailsText.text = "?";
			}
			
			difficultyTextBack.text = menuItemName;
			difficultyTextFront.text = menuItemName;

			difficultyUpdate = false;
		}
			
		//prevents arrows from displaying that would take you out of the bounds of the array.
		if (currentDifficulty ==0){
			GameObject.Find("RightButton").renderer.enabled = true;
			GameObject.Find("LeftButton").renderer.enabled = false;
			
		}
		
		// At the last index this overlaps with the next check, and the later block wins, hiding
		// the right arrow.
		if (currentDifficulty >0 && currentDifficulty < difficultyNames.Length){
			GameObject.Find("RightButton").renderer.enabled = true;
			GameObject.Find("LeftButton").renderer.enabled = true;
		}
		
		if (currentDifficulty >= difficultyNames.Length-1){
			GameObject.Find("RightButton").renderer.enabled = false;
			GameObject.Find("LeftButton").renderer.enabled = true;
		}
		}
		
	//makes color shift
	public void ColorShift () {
		
		if (currentDifficulty <= highestUnlockedDifficulty){

			// Wraps the index back to 0 when it reaches colorScheme.Length.
			if (colorSchemeIndex == colorScheme.Length){
				colorSchemeIndex = 0;
				}
		}
		//colours it the "locked" colour depending on difficulty selected being locked
		if (currentDifficulty > highestUnlockedDifficulty){

			// Locked levels use the same index into lockedColor, so it needs an entry for each
			// difficulty.
			currentColor = lockedColor[colorSchemeIndex];
			}
			//colors it as the level colours
			if (currentDifficulty <= highestUnlockedDifficulty){
				
				currentColor = colorScheme[colorSchemeIndex];
			}
	}
		
}
