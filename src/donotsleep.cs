using System;
using UnityEngine;

[Serializable]
public class donotsleep : MonoBehaviour
{
	/// <summary>
	/// Checked every frame, so a sleeping body is woken and stays simulated.
	/// </summary>
	public virtual void Update()
	{
		if (((Component)this).GetComponent<Rigidbody>().IsSleeping())
		{
			((Component)this).GetComponent<Rigidbody>().WakeUp();
		}
	}

	public virtual void Main()
	{
	}
}
