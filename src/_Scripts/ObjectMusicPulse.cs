/*
 * Each frame while the game is alive, or at all times if stopOnGameOver is off, this adds a cosine
 * pulse to the object's current scale.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectMusicPulse : MonoBehaviour
{
	public float scaleAmount;
	
	public bool stopOnGameOver = true;

	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if (GameLogic.alive || !stopOnGameOver)
		{
			// The cosine completes one cycle per beat, with a period of 60/bpm seconds. For
			// example, at 120 bpm one cycle takes 0.5 s.
			float wave = Mathf.Cos(Time.time * (GameLogic.bpm / 30) * Mathf.PI);
			float pulse = wave * scaleAmount;
			transform.localScale = transform.localScale + new Vector3(pulse, pulse, pulse);
		}
	}
}
