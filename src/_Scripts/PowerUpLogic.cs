/*
 * A collectable power-up spins while the game is alive and is removed after availableTime seconds.
 * When an object named Block enters its trigger, Collect plays the sound once and applies its
 * effect: it lowers the shared wall speed multiplier or raises a shrink flag. From then on, Update
 * shrinks the power-up while that sound plays and destroys it once its x scale drops below
 * scaleThreshold.
 */
using System;
using UnityEngine;

[Serializable]
public class PowerUpLogic : MonoBehaviour
{
	public float rotationSpeed;
	
	public float availableTime;
	
	public float reduceMovementMultiplierBy;
	
	public bool isSlowDown;
	
	public bool isBlockShrink;
	
	public bool isWallShrink;
	
	public AudioClip collectedSound;
	
	private float availableTimeCounter;
	
	private bool collected;
	
	public float scaleAmount;
	
	public float scaleThreshold = 0.1f;

	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if (GameLogic.alive)
		{
			transform.Rotate(rotationSpeed * Time.deltaTime, rotationSpeed * Time.deltaTime, rotationSpeed * Time.deltaTime);
		}
		// On game over this stops whatever clip is playing, including the collect sound, which
		// also halts any shrinking in progress.
		if (!GameLogic.alive)
		{
			audio.Stop();
		}
		// The timer keeps counting after collection, so a collected power-up can still be removed
		// by timeout before it has shrunk away.
		availableTimeCounter += Time.deltaTime;
		if (availableTimeCounter >= availableTime && GameLogic.alive)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		if (collected)
		{
			Shrink();
		}
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		// The collected flag stops a second Block contact from applying the effect twice.
		if (other.name == "Block" && !collected)
		{
			Collect();
		}
	}
	
	public virtual void Collect()
	{
		audio.clip = collectedSound;
		audio.Play();
		collected = true;
		if (isSlowDown)
		{
			// This lowers the multiplier that both wall types read for their speed, and nothing
			// here restores it.
			GameLogic.movementMultiplier -= reduceMovementMultiplierBy;
		}
		if (isBlockShrink)
		{
			BlockLogic.blockToShrink = true;
		}
		if (isWallShrink)
		{
			GameLogic.wallToShrink = true;
		}
	}
	
	public virtual void Shrink()
	{
		// Shrinking advances only while the audio source is playing, so the scale freezes once the
		// clip ends.
		if (audio.isPlaying)
		{
			transform.localScale = transform.localScale - new Vector3(scaleAmount * Time.deltaTime, scaleAmount * Time.deltaTime, scaleAmount * Time.deltaTime);
		}
		if (transform.localScale.x < scaleThreshold)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
