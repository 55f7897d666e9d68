/*
 * This component has empty lifecycle methods and does nothing at runtime.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenWrap : MonoBehaviour
{
	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
}
