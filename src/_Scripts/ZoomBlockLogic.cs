/*
 * A menu effect block takes MenuLogic.currentColor at startingAlpha and grows by scaleSpeed every
 * frame. It spins about y while MenuLogic.difficultySelect is set, and fades by fadeSpeed per
 * second until its alpha reaches zero and it destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class ZoomBlockLogic : MonoBehaviour
{
	private float scale = 1F;
	
	public float scaleSpeed;
	
	public float rotationSpeed;
	
	public float fadeSpeed;
	
	public float startingAlpha;
	
	public virtual void Start()
	{
		renderer.material.color = MenuLogic.currentColor;
		Color color = renderer.material.color;
		color.a = startingAlpha;
		renderer.material.color = color;
	}
	
	public virtual void Update()
	{
		// Growth is applied per frame and is not scaled by deltaTime, so its rate follows the
		// frame rate.
		scale += scaleSpeed;
		transform.localScale = new Vector3(scale, scale, scale);
		if (MenuLogic.difficultySelect)
		{
			transform.Rotate(0, rotationSpeed * Time.deltaTime, 0);
		}
		Fade();
	}
	
	public virtual void Fade()
	{
		Color color = renderer.material.color;
		color.a -= fadeSpeed * Time.deltaTime;
		renderer.material.color = color;
		if (color.a <= 0)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
