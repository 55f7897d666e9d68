using UnityEngine;

/*
This script controls the BGM of the game.
*/

[System.Serializable]
public class BGMController : MonoBehaviour {
	
	public AudioClip[] sectionA;
	public AudioClip[] sectionB;
	public AudioClip[] sectionC;
	
	public float firstPlayDelay = 0.8f;
	
	public AudioClip menuSectionA;
	public AudioClip menuSectionB;
	
	private bool menuPlaying = false;
	
	private int currentSection = 0;
	private int currentMenuSection = 0;
	
	public void Start(){
	
		Invoke("NextSection", firstPlayDelay);
	}
	
	public void Update () {
	
		//Checks if the game has ended and is still playing the game BGM, stops the BGM if true
		if (GameLogic.alive == false && menuPlaying == false){
			// Drops the pending game-section call so it cannot start another game clip once the
			// menu music begins.
			CancelInvoke();
			((AudioSource)GameObject.Find("Temporary Music Clip").GetComponent(typeof(AudioSource))).Stop();
			// Set before NextSection so this branch runs only once; NextSection then takes the
			// alive == false path.
			menuPlaying = true;
			NextSection();
		}
		

	}
		/*
		Plays the next game section, or the menu music/sections when the game is over.
		*/

		public void NextSection() {
		
			if (GameLogic.alive == true){
				switch (currentSection){
					case 0:
						PlayBGM(sectionA[Random.Range(0, sectionA.Length)]);
						// The next section is timed by the first clip in the array, not the one
						// picked, so clips within a section should share a length.
						Invoke("NextSection", sectionA[0].length);
						currentSection++;
						break;
					case 1:
						PlayBGM(sectionB[Random.Range(0, sectionB.Length)]);
						Invoke("NextSection", sectionB[0].length);
						currentSection++;
						break;
					case 2:
						PlayBGM(sectionC[Random.Range(0, sectionC.Length)]);
						Invoke("NextSection", sectionC[0].length);
						// Section C does not advance currentSection, so it repeats until the game
						// ends.
						break;
					
					default:
						break;
				}
			}
			
			if (GameLogic.alive == false){
				switch (currentMenuSection){
					case 0:
						PlayBGM(menuSectionA);
						Invoke("NextSection", menuSectionA.length);
						currentMenuSection++;
						break;
					case 1:
						PlayBGM(menuSectionB);
						// Nothing is scheduled after menu section B, so the menu chain stops here.
						break;
				default:
				break;
				}
			}
		}
	
		
	public void PlayBGM (AudioClip sound){
		if (GameLogic.isDebug ==true)
			Debug.Log("Playing: " + sound + " Current Section: " + currentSection + " Played at: " + Time.time);
		var tempGO = new GameObject("Temporary Music Clip"); // create the temp object
		var aSource = tempGO.AddComponent(typeof(AudioSource)) as AudioSource; // add an audio source
		aSource.clip = sound; // define the clip
		aSource.Play(); // start the sound
		Destroy(tempGO, sound.length + 0.1f); // destroy object after clip duration (this will not account for whether it is set to loop)
		}
}
