/*
 * Grows a plant recursively. Each stem places a part ahead of itself: another stem while iteration
 * is above zero, or a flower at zero. Stems above 1 may also add a leaf or a side branch. New
 * stems are children that run this same script, so the tree builds out as each one starts, and
 * timed then scales and bends each stem.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class stemscript : MonoBehaviour
{
	public int iteration;

	public GameObject stem;

	public GameObject flower;

	public GameObject leaf;

	public Vector2 direction;

	public Vector3 scalePower;

	private float snap;

	private float counter;

	public stemscript()
	{
		iteration = 5;
		scalePower = new Vector3(0.9f, 0.9f, 0.9f);
	}

	public virtual void Start()
	{
		spawn();
		// Growth steps run every 0.025 s after one second, until counter passes 9 after about 450
		// calls.
		InvokeRepeating("timed", 1f, 0.025f);
	}

	public virtual void spawn()
	{
		GameObject part = null;
		if (iteration == 0)
		{
			part = Object.Instantiate(flower, new Vector3(0f, 0f, 0f), Quaternion.identity);
			part.name = "f" + iteration;
		}
		if (iteration > 0)
		{
			part = Object.Instantiate(stem, new Vector3(0f, 0f, 0f), Quaternion.identity);
			part.name = "n" + iteration;
			// The stem prefab must carry stemscript. Each child's count drops by one, so a chain
			// ends when a stem with iteration 0 spawns the flower.
			part.GetComponent<stemscript>().iteration = iteration - 1;
			part.GetComponent<stemscript>().direction = direction;
		}
		part.transform.parent = transform;
		part.transform.localScale = scalePower;
		part.transform.localRotation = Quaternion.identity;
		part.transform.localPosition = new Vector3(0f, 0f, 0f);
		// The 2-unit forward offset is scaled by the part's world scale, so deeper, smaller parts
		// sit closer together.
		Vector3 offset = new Vector3(0f, 0f, 2f);
		offset.Scale(part.transform.lossyScale);
		part.transform.Translate(offset);
		part.transform.Rotate(direction.x, direction.y, 0f);
		if (iteration > 1)
		{
			// One chance in three of a leaf, placed like the main part but with a random roll.
			if (Random.Range(0, 3) < 1)
			{
				part = Object.Instantiate(leaf, new Vector3(0f, 0f, 0f), Quaternion.identity);
				part.name = "l" + iteration;
				part.transform.parent = transform;
				part.transform.localScale = scalePower;
				part.transform.localRotation = Quaternion.identity;
				part.transform.localPosition = new Vector3(0f, 0f, 0f);
				offset = new Vector3(0f, 0f, 2f);
				offset.Scale(part.transform.lossyScale);
				part.transform.Translate(offset);
				part.transform.Rotate(direction.x, direction.y, Random.Range(-180, 180));
			}
			// Even chance of a side branch with a new bend of -20 to 19 degrees per axis; it is
			// written into this stem's own direction, which timed then also uses.
			if (Random.Range(0, 2) < 1)
			{
				part = Object.Instantiate(stem, new Vector3(0f, 0f, 0f), Quaternion.identity);
				part.name = "s" + iteration;
				part.GetComponent<stemscript>().iteration = iteration - 1;
				part.transform.parent = transform;
				part.transform.localRotation = Quaternion.identity;
				direction.x = Random.Range(-20, 20);
				direction.y = Random.Range(-20, 20);
				part.GetComponent<stemscript>().direction = direction;
				part.transform.localScale = scalePower;
				part.transform.localPosition = new Vector3(0f, 0f, 0f);
				offset = new Vector3(0f, 0f, 2f);
				offset.Scale(part.transform.lossyScale);
				part.transform.Translate(offset);
				part.transform.Rotate(direction.x, direction.y, 0f);
			}
		}
	}

	public virtual void timed()
	{
		counter += 0.02f;
		// snap eases toward 8 by a fortieth of the gap per call and stops after reaching 7.9.
		if (!(snap >= 7.9f))
		{
			snap += (8f - snap) / 40f;
		}
		if (!(counter <= 9f))
		{
			CancelInvoke("timed");
		}
		// Scale tops out near 0.79. The pose is rebuilt each call so rotation does not accumulate,
		// and the bend grows as counter/8, to about 1.1 times direction at the end.
		transform.localScale = new Vector3(snap / 10f, snap / 10f, snap / 10f);
		transform.localRotation = Quaternion.identity;
		transform.localPosition = new Vector3(0f, 0f, 0f);
		Vector3 offset = new Vector3(0f, 0f, 2.4f);
		offset.Scale(transform.lossyScale);
		transform.Translate(offset);
		transform.Rotate(direction.x * (counter / 8f), direction.y * (counter / 8f), 0f);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
