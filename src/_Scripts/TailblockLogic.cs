/*
 * A trail piece copies the Block object's world scale when it spawns and uses that x scale as its
 * starting alpha. While the game is alive it shrinks and fades by fadeAmount per second, and it
 * destroys itself once alpha falls to minFade or lower.
 */
using System;
using UnityEngine;

[Serializable]
public class TailblockLogic : MonoBehaviour
{
	public float fadeAmount;
	
	public float minFade;
	
	public float initialFade;
	
	public virtual void Start()
	{
		// This expects an object named Block to exist when the tail piece starts.
		GameObject block = GameObject.Find("Block");
		transform.localScale = new Vector3(block.transform.lossyScale.x, block.transform.lossyScale.y, block.transform.lossyScale.z);
		Color color = renderer.material.color;
		// For example, a block with x scale 0.8 gives a tail piece that starts at alpha 0.8.
		color.a = block.transform.lossyScale.x;
		renderer.material.color = color;
	}
	
	public virtual void Update()
	{
		if (GameLogic.alive)
		{
			transform.localScale = transform.localScale - new Vector3(fadeAmount * Time.deltaTime, fadeAmount * Time.deltaTime, fadeAmount * Time.deltaTime);
			Fade();
		}
	}
	
	public virtual void Fade()
	{
		Color color = renderer.material.color;
		color.a -= fadeAmount * Time.deltaTime;
		renderer.material.color = color;
		if (color.a <= minFade)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
