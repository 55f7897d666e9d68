using UnityEngine;

/*
Pulsates the camera size based on the "BPM" of the game.  Creates a feeling that the player is "closer" to
the game, since lots of game play is done at the centre of the screen.
*/
[System.Serializable]
public class CameraMusicPulse : MonoBehaviour {
	
	//the bpm of the game variable
	public float bpm = 120.0f;
	//Scale factor
	public float scaleFactor = 0.5f;
	//This is used for a base camera size
	public int cameraSize = 10;
	//used to set the X,Y,Z rotate factors
	public int rotateFactorX = 0;
	public int rotateFactorY = 0;
	public int rotateFactorZ = 0;
	
	public void Start () {

	}
	
	public void Update () {
	
		// One full cosine cycle per beat, so at 120 bpm the period is 0.5 s. With scaleFactor 0.5
		// and cameraSize 10, the size swings between 9.5 and 10.5.
		float pulseValue = Mathf.Cos( Time.time * ( bpm / 60 ) * Mathf.PI * 2);
		//Sets the camera size
		camera.orthographicSize = cameraSize + (pulseValue * scaleFactor);
		//Sets the camera rotation
		transform.Rotate (new Vector3((rotateFactorX * pulseValue), (rotateFactorY * pulseValue), (rotateFactorZ* pulseValue)) * Time.deltaTime);
	
	}
}
