/*
 * Grows a rose over eight seconds while a coroutine keeps adding petals as children. When onDeath
 * arrives, for example from destroyInTime's broadcast, it leaves a death object at its position.
 */
using System.Collections;
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class roseScript : MonoBehaviour
{
	public GameObject petal;

	public GameObject death;

	private float counter;

	public virtual void Start()
	{
		StartCoroutine(spawnPetals());
	}

	public virtual IEnumerator spawnPetals()
	{
		while (true)
		{
			// Petals keep appearing at random gaps of 0.3 to 0.6 seconds for as long as the object
			// lives.
			yield return new WaitForSeconds(Random.Range(0.3f, 0.6f));
			GameObject clone = Object.Instantiate(petal, transform.position, Quaternion.identity);
			clone.transform.parent = transform;
			clone.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
	}

	public virtual void Update()
	{
		counter += Time.deltaTime;
		if (!(counter <= 8f))
		{
			counter = 8f;
		}
		// Scale caps at 8/6, about 1.33. The pose is then reset and pushed 2.4 local units
		// forward, scaled by world scale, so the offset grows with the rose.
		transform.localScale = new Vector3(counter / 6f, counter / 6f, counter / 6f);
		transform.localRotation = Quaternion.identity;
		transform.localPosition = new Vector3(0f, 0f, 0f);
		Vector3 offset = new Vector3(0f, 0f, 2.4f);
		offset.Scale(transform.lossyScale);
		transform.Translate(offset);
		transform.Rotate(0f, 0f, 0f);
	}

	public virtual void onDeath()
	{
		Object.Instantiate(death, transform.position, Quaternion.identity);
	}

	public virtual void Main()
	{
	}
}
