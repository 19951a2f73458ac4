/*
 * Every four seconds, starting after four, spawns a flowerroot copy within one unit horizontally
 * of this object and makes it a child here.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class flowergenerator : MonoBehaviour
{
	public GameObject flowerroot;

	public virtual void Start()
	{
		InvokeRepeating("timed", 4f, 4f);
	}

	public virtual void timed()
	{
		GameObject flower = Object.Instantiate(flowerroot, transform.position + new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f)), Quaternion.identity);
		flower.transform.parent = transform;
		// Zeroing local rotation gives the copy this object's orientation.
		flower.transform.localRotation = Quaternion.identity;
	}

	public virtual void Main()
	{
	}
}
