/*
 * Wakes the attached rigidbody whenever physics puts it to sleep, so it stays simulated.
 */
using System;
using UnityEngine;

[Serializable]
public class donotsleep : MonoBehaviour
{
	public virtual void Update()
	{
		if (GetComponent<Rigidbody>().IsSleeping())
		{
			GetComponent<Rigidbody>().WakeUp();
		}
	}

	public virtual void Main()
	{
	}
}
