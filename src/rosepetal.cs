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
		// Needs at least one child.
		child = transform.GetChild(0);
		transform.localScale = new Vector3(0f, 0f, 0f);
		// The integer range gives -180 to 179 degrees.
		int num = Random.Range(-180, 180);
		transform.Rotate(0f, 0f, num);
		starttime = Time.time;
	}

	public virtual void Update()
	{
		// Scale follows sin(pi*t/10): 0 at the start, 1 at 5 seconds, 0 again at 10 seconds.
		float num = (Time.time - starttime) / 10f;
		float num2 = Mathf.Sin(num * 3.1415927f);
		transform.localScale = new Vector3(num2, num2, num2);
		child.localRotation = Quaternion.AngleAxis(num * 150f, new Vector3(0f, 1f, 0f)) * Quaternion.AngleAxis(num * 50f, new Vector3(1f, 0f, 0f));
	}

	public virtual void Main()
	{
	}
}
