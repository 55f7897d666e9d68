using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class AudioController : MonoBehaviour {

	public int startingPitch= 1;

	public void Start () {
	
		audio.pitch = startingPitch;
	
	}
	
	public void Update () {
		
		// A negative pitch plays the clip backwards, so rewinding the game also reverses the song.
		if (GameLogic.rewind ==true)
			audio.pitch = -startingPitch;
		
		else 
			audio.pitch = startingPitch;
		//stops the song from playing when game is over
		if (GameLogic.alive ==false)
			audio.Stop ();
	}
}
