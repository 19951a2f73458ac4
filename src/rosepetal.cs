/*
 * Animates a petal over ten seconds: it swells and shrinks along a sine curve while its first
 * child spins about two axes.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class rosepetal : MonoBehaviour
{
	private float starttime;

	private Quaternion init;

	private Transform child;

	public virtual void Start()
	{
		child = transform.GetChild(0);
		// Starting at zero scale with a random roll lets each petal open from nothing at a
		// different angle.
		transform.localScale = new Vector3(0f, 0f, 0f);
		transform.Rotate(0f, 0f, Random.Range(-180, 180));
		starttime = Time.time;
	}

	public virtual void Update()
	{
		float age = (Time.time - starttime) / 10f;
		// At 5 seconds age is 0.5 and size peaks at 1; at 10 seconds size is back to 0.
		float size = Mathf.Sin(age * Mathf.PI);
		transform.localScale = new Vector3(size, size, size);
		child.localRotation = Quaternion.AngleAxis(age * 150f, new Vector3(0f, 1f, 0f)) * Quaternion.AngleAxis(age * 50f, new Vector3(1f, 0f, 0f));
	}

	public virtual void Main()
	{
	}
}
