/*
 * A formation wall moves along its local z while the game is alive and backs up while
 * GameLogic.rewind is set. It ends the game when Block touches it. Its speed is written to the
 * static currentSpeed, which WallSpawn reads to time the walls of a formation. Once the wall
 * leaves the wrap rectangle it is destroyed rather than wrapped.
 */
using System;
using UnityEngine;

[Serializable]
public class WallLogicFormation : MonoBehaviour
{
	public int wallSpeed = 7;
	
	[NonSerialized]
	public static float currentSpeed;
	
	public AudioClip[] spawnSound;
	
	public virtual void Start()
	{
		currentSpeed = wallSpeed * GameLogic.movementMultiplier;
		audio.clip = spawnSound[UnityEngine.Random.Range(0, spawnSound.Length)];
		audio.Play();
	}
	
	public virtual void Awake()
	{
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.name == "Block")
		{
			GameLogic.alive = false;
		}
	}
	
	public virtual void Update()
	{
		if (GameLogic.alive)
		{
			MoveWall();
		}
		this.ScreenWrap();
	}
	
	public virtual void MoveWall()
	{
		currentSpeed = wallSpeed * GameLogic.movementMultiplier;
		if (!GameLogic.rewind)
		{
			transform.Translate(0, 0, currentSpeed * Time.deltaTime);
		}
		if (GameLogic.rewind)
		{
			transform.Translate(0, 0, -(currentSpeed * Time.deltaTime));
		}
	}
	
	public virtual void ScreenWrap()
	{
		// The y components of wrapMin and wrapMax bound the world z axis.
		if (transform.position.x <= GameLogic.wrapMax.x && transform.position.x >= GameLogic.wrapMin.x && transform.position.z <= GameLogic.wrapMax.y && transform.position.z >= GameLogic.wrapMin.y)
		{
			return;
		}
		UnityEngine.Object.Destroy(gameObject);
		UnityEngine.Object.Destroy(this);
	}
}
