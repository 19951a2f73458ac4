/*
 * After delay seconds, sends onDeath to the object and its children, then destroys the object.
 */
using System;
using UnityEngine;

[Serializable]
public class destroyInTime : MonoBehaviour
{
	public float delay;

	public destroyInTime()
	{
		delay = 1f;
	}

	public virtual void Start()
	{
		Invoke("destroyAll", delay);
	}

	public virtual void destroyAll()
	{
		BroadcastMessage("onDeath", SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
