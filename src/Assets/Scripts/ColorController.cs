using UnityEngine;

[System.Serializable]
//changes the color of the material based on an array
//uses the PlayerPrefs "Difficulty" as the index into this array.
public class ColorController : MonoBehaviour {

	public Color[] colorLevels;
	


	public void Start () {
		// Difficulty must be a valid index into colorLevels; an unset key reads as 0.
		renderer.material.color = colorLevels[PlayerPrefs.GetInt("Difficulty")];
	}
	
	public void Update () {
	
	}
}
