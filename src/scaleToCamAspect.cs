using System;
using UnityEngine;

[Serializable]
public class scaleToCamAspect : MonoBehaviour
{
	public Camera cam;

	/// <summary>
	/// Runs every frame so x tracks the current aspect. z is forced to 1 and y is kept.
	/// </summary>
	public virtual void Update()
	{
		float num = cam.aspect;
		Vector3 localScale = transform.localScale;
		float x = num;
		localScale.x = x;
		transform.localScale = localScale;
		int y = 1;
		Vector3 localScale2 = transform.localScale;
		float z = y;
		localScale2.z = z;
		transform.localScale = localScale2;
	}

	public virtual void Main()
	{
	}
}
