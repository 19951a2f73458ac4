using System;
using UnityEngine;

[Serializable]
public class acctest : MonoBehaviour
{
	public Vector3 zeroAc;

	public Vector3 curAc;

	public virtual void Start()
	{
		// Tilt at startup becomes the rest pose, and rotation then follows change from it.
		zeroAc = Input.acceleration;
		curAc = Vector3.zero;
	}

	public virtual void Update()
	{
		Vector3 acceleration = Input.acceleration;
		Vector3 vector = acceleration - zeroAc;
		// Remaps device axes into the look direction.
		Vector3 vector2 = new Vector3(vector.y, 0f - vector.z, 0f - vector.x);
		gameObject.transform.rotation = Quaternion.LookRotation(vector2);
	}

	public virtual void Main()
	{
	}
}
