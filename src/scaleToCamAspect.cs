/*
 * Every frame, stretches x scale to the camera aspect and sets z to 1, leaving y unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class scaleToCamAspect : MonoBehaviour
{
	public Camera cam;

	public virtual void Update()
	{
		Vector3 localScale = transform.localScale;
		localScale.x = cam.aspect;
		localScale.z = 1f;
		transform.localScale = localScale;
	}

	public virtual void Main()
	{
	}
}
