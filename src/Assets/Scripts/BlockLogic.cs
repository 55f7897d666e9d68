/*
 * Moves the player block each frame in one of four directions chosen by stick or d-pad, runs it
 * backwards along the same axis while GameLogic.rewind is set, and scales speed by
 * GameLogic.movementMultiplier. It also drops tail block copies at a fixed interval, wraps
 * position across the floor bounds GameLogic computes, shrinks once when the static flag is
 * raised, blinks while invincible and plays its hit sound once on death.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BlockLogic : MonoBehaviour {

	public float invincibleLength = 1.5f;
	
	public GameObject tailBlock;
	public float tailBlockSpwawnDelay;
	
	private float xmove;
	private float ymove;
	
	private float tailBlockSpawnTimer;
	
	private bool hitPlayed;
	
	/// <summary>
	/// Static, so other scripts can request a shrink; Start clears it because static values outlive
	/// a scene reload.
	/// </summary>
	public static bool blockToShrink = false;
	private bool blockShrunk = false;
	public float scaleOfShrunkBlock;
	
	public int moveSpeed = 10;
	
	private int direction;
	
	
	public void Awake(){
	}
	
	public void Start () {
		blockToShrink = false;
		blockShrunk = false;
	}
	
	public void Update () {
		if (GameLogic.alive == true){
			MoveBlock();
		}
		
		if (blockToShrink == true && blockShrunk == false)
			Shrink();
		
		if (GameLogic.alive == true){
			SpawnTail();
		}
		
		if (GameLogic.invincible == true)
			StartCoroutine(Invincibility());
		
		// hitPlayed keeps the hit sound to a single play after death instead of restarting it
		// every frame.
		if (GameLogic.alive == false && hitPlayed != true){
			audio.Play();
			hitPlayed = true;
		}
		
		ScreenWrap();
	}

	public void SpawnTail () {
		
		tailBlockSpawnTimer += Time.deltaTime;
		// The timer resets to zero rather than subtracting the delay, so any overshoot past the
		// delay is dropped.
		if (tailBlockSpawnTimer >= tailBlockSpwawnDelay){
			Instantiate (tailBlock, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation);
			tailBlockSpawnTimer = 0;
		}
		}
		
	//Sets the blink state, then ends invincibility after invincibleLength
	public IEnumerator Invincibility (){
		// While GameLogic.invincible stays true, Update starts this every frame; each start sets
		// visibility from Time.time, e.g. 1.25 % 0.2 = 0.05 hides the block and 1.35 % 0.2 = 0.15
		// shows it.
		renderer.enabled = Time.time % 0.2f > 0.1f;

		yield return new WaitForSeconds (invincibleLength);
		renderer.enabled = true;
		GameLogic.invincible = false;
	}
	
	
	public void ScreenWrap () {
		
		if (transform.position.x > GameLogic.wrapMax.x){
			var newPosition = transform.position;
			newPosition.x = GameLogic.wrapMin.x;
			transform.position = newPosition;
		}
		
		if (transform.position.x < GameLogic.wrapMin.x){
			var newPosition2 = transform.position;
			newPosition2.x = GameLogic.wrapMax.x;
			transform.position = newPosition2;
		}
		
		// wrapMax.y and wrapMin.y hold the z bounds, because movement is on the x-z plane.
		if (transform.position.z > GameLogic.wrapMax.y){
			var newPosition3 = transform.position;
			newPosition3.z = GameLogic.wrapMin.y;
			transform.position = newPosition3;
		}
		
		if (transform.position.z < GameLogic.wrapMin.y){
			var newPosition4 = transform.position;
			newPosition4.z = GameLogic.wrapMax.y;
			transform.position = newPosition4;
		}
	}
	
	//The method that moves the block, uses a move speed variable and a direction index to change direction.
	public void MoveBlock () {
		
		// Input is ignored during rewind, so the last direction is kept and the negated move below
		// retraces the path.
		if (GameLogic.rewind == false){
			if (Input.GetAxis("Vertical") > 0.5f || Input.GetButtonDown("D-Up")){
				direction = 0;
			}
			else if (Input.GetAxis("Horizontal") > 0.5f || Input.GetButtonDown("D-Right")){
				direction = 1;
			}
			else if (Input.GetAxis("Vertical") < -0.5f || Input.GetButtonDown("D-Down")){
				direction = 2;
			}
			else if (Input.GetAxis("Horizontal") < -0.5f || Input.GetButtonDown("D-Left")){
				direction = 3;
			}
		}
		
		// 0 is +z, 1 is +x, 2 is -z and 3 is -x; the field starts at 0, so the block moves along
		// +z until input arrives.
		switch (direction){
			case 0:
			xmove = 0;
			ymove = moveSpeed;
			break;
			
			case 1:
			xmove = moveSpeed;
			ymove = 0;
			break;
			
			case 2:
			xmove = 0;
			ymove = -moveSpeed;
			break;
			
			case 3:
			xmove = -moveSpeed;
			ymove = 0;
			break;
			
			default:
			break;
		}
		
		if (GameLogic.rewind == false)
			transform.Translate (new Vector3(xmove,0, ymove) * Time.deltaTime * GameLogic.movementMultiplier);
			
		if (GameLogic.rewind == true)
			transform.Translate (new Vector3(-xmove,0, -ymove) * Time.deltaTime * GameLogic.movementMultiplier);
	}
	
	//Shrinks the block when blockToShrink is set.
	public void Shrink () {
		transform.localScale = new Vector3(scaleOfShrunkBlock, scaleOfShrunkBlock, scaleOfShrunkBlock);
		blockToShrink = false;
		blockShrunk = true;
	}
}
