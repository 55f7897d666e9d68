using UnityEngine;

/*
This script deals with moving guitext when the game ends

*/
[System.Serializable]
public class GUITextLogic : MonoBehaviour {
	
	public Color color = Color.white;
	
	public float popForwardY = 2.0f;

	
	public void Start () {
		
	
	}
	
	public void Update () {
		
	//when the games ends, the y position of objects changes to pop them into view.
		if (GameLogic.alive == false){
			// This runs on every frame after the game ends, so the colour and height are held in
			// place, not animated.
			renderer.material.color = color;
			Vector3 newPosition = transform.position;
			newPosition.y = popForwardY;
			transform.position = newPosition;
		}
	}
}
