using UnityEngine;

[System.Serializable]
public class MenuBlockLogic : MonoBehaviour {

	public float rotationSpeed;
	
	public GameObject zoomBlock;
	public float zoomBlockSpawnDelay;
	public float zoomBlockZOffset;
	private float zoomBlockSpawnTimer;
	
	
	public void Start () {
	
	}
	
	public void Update () {
	
		//Rotates while the difficulty select menu is shown.
		if (MenuLogic.difficultySelect ==true)
			transform.Rotate (0, (rotationSpeed * Time.deltaTime), 0);
		

		//spawns blocks that move towards the camera
		if (MenuLogic.difficultySelect ==true)
			SpawnZoomBlock();
		
		// The colour follows MenuLogic.currentColor on every frame, including the locked colours.
		renderer.material.color = MenuLogic.currentColor;
	}
	//This spawns the "zoom blocks" that move towards the camera, faster at higher difficulties
	public void SpawnZoomBlock () {
		
		zoomBlockSpawnTimer += Time.deltaTime;
		// The delay shrinks with difficulty; with a delay of 1, difficulty 2 spawns every 1/3 s.
		if (zoomBlockSpawnTimer >= (zoomBlockSpawnDelay / (MenuLogic.currentDifficulty +1))){
			  //offsets so it doesn't spawn on top of the block.
			Instantiate (zoomBlock, new Vector3(transform.position.x, transform.position.y, transform.position.z + zoomBlockZOffset), transform.rotation);
			zoomBlockSpawnTimer = 0;
		}
		}
		
}
