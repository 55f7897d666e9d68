/*
 * A randomly placed wall moves along its local z, reversing while GameLogic.rewind is set, and
 * wraps to the opposite edge instead of being destroyed. It cannot hurt Block until a
 * NoBlockTrigger coroutine has waited noBlockTriggerTime. A formation wall touching it plays the
 * destroy sound and removes it 0.1 s later. The shared wallToShrink flag narrows it once to
 * shrinkX.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class WallLogicRandom : MonoBehaviour
{
	public int wallSpeed = 7;
	
	private bool blockTrigger;
	
	public float noBlockTriggerTime = 1F;
	
	public AudioSource spawnAudio;
	
	public AudioSource destroyAudio;
	
	private bool wallShrunk;
	
	public float shrinkX;
	
	private float currentAlpha;
	
	public virtual void Start()
	{
		// This needs at least two AudioSources on the object: the first plays on spawn and the
		// second on destruction.
		Component[] components = GetComponents(typeof(AudioSource));
		spawnAudio = (AudioSource)components[0];
		destroyAudio = (AudioSource)components[1];
		spawnAudio.Play();
	}
	
	public virtual void Awake()
	{
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		// This matches the name Unity gives instances of a prefab called WallFormation.
		if (other.name == "WallFormation(Clone)")
		{
			StartCoroutine_Auto(WallDead());
		}
		if (blockTrigger)
		{
			if (other.name == "Block")
			{
				GameLogic.alive = false;
			}
		}
	}
	
	public virtual void Update()
	{
		// A new coroutine starts every frame until one of them finishes and sets blockTrigger, so
		// several overlap. Each one adds to currentAlpha, which fades the wall in.
		if (!blockTrigger && GameLogic.alive)
		{
			StartCoroutine_Auto(NoBlockTrigger());
		}
		if (GameLogic.alive)
		{
			MoveWall();
		}
		this.ScreenWrap();
		if (GameLogic.wallToShrink && !wallShrunk)
		{
			Shrink();
		}
	}
	
	public virtual void MoveWall()
	{
		if (!GameLogic.rewind)
		{
			transform.Translate(0, 0, wallSpeed * GameLogic.movementMultiplier * Time.deltaTime);
		}
		if (GameLogic.rewind)
		{
			transform.Translate(0, 0, -(wallSpeed * GameLogic.movementMultiplier * Time.deltaTime));
		}
	}
	
	public virtual void ScreenWrap()
	{
		// Each axis is checked on its own. Crossing one edge moves the wall to the opposite edge
		// of that axis, with the wrap y values standing for world z.
		if (!(transform.position.x <= GameLogic.wrapMax.x))
		{
			Vector3 position = transform.position;
			position.x = GameLogic.wrapMin.x;
			transform.position = position;
		}
		if (!(transform.position.x >= GameLogic.wrapMin.x))
		{
			Vector3 position2 = transform.position;
			position2.x = GameLogic.wrapMax.x;
			transform.position = position2;
		}
		if (!(transform.position.z <= GameLogic.wrapMax.y))
		{
			Vector3 position3 = transform.position;
			position3.z = GameLogic.wrapMin.y;
			transform.position = position3;
		}
		if (!(transform.position.z >= GameLogic.wrapMin.y))
		{
			Vector3 position4 = transform.position;
			position4.z = GameLogic.wrapMax.y;
			transform.position = position4;
		}
	}
	
	public virtual IEnumerator WallDead()
	{
		destroyAudio.Play();
		yield return new WaitForSeconds(0.1f);
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public virtual IEnumerator NoBlockTrigger()
	{
		// Alpha rises by noBlockTriggerTime times deltaTime for each coroutine started, building
		// up over the frames before the wall turns solid.
		currentAlpha += noBlockTriggerTime * Time.deltaTime;
		Color color = renderer.material.color;
		color.a = currentAlpha;
		renderer.material.color = color;
		yield return new WaitForSeconds(noBlockTriggerTime);
		blockTrigger = true;
		renderer.enabled = true;
	}
	
	public virtual void Shrink()
	{
		Vector3 localScale = transform.localScale;
		// Only the x scale changes, and wallShrunk keeps this from repeating.
		localScale.x = shrinkX;
		transform.localScale = localScale;
		wallShrunk = true;
	}
}
