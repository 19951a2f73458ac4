/*
 * Points the object along the device tilt, measured as the current acceleration minus the reading
 * taken at Start, with the axes remapped into a look direction.
 */
using System;
using UnityEngine;

[Serializable]
public class acctest : MonoBehaviour
{
	public Vector3 zeroAc;

	public Vector3 curAc;

	public virtual void Start()
	{
		zeroAc = Input.acceleration;
		curAc = Vector3.zero;
	}

	public virtual void Update()
	{
		Vector3 tilt = Input.acceleration - zeroAc;
		Vector3 lookDirection = new Vector3(tilt.y, 0f - tilt.z, 0f - tilt.x);
		gameObject.transform.rotation = Quaternion.LookRotation(lookDirection);
	}

	public virtual void Main()
	{
	}
}
