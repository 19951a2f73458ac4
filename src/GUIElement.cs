/*
 * Sizes and places an object in viewport terms of the camera tagged GUICAM, once in Awake and
 * again whenever setScale or setPos is called.
 */
using UnityEngine;

public class GUIElement : MonoBehaviour
{

	Camera cam;
	public float width;
	public float height;

	public float top;
	public float right;
	public float initZ;
	public bool makeSquare;

	// Use this for initialization
	void Awake ()
	{
		cam = GameObject.FindGameObjectWithTag ("GUICAM").GetComponent<Camera> ();
		setScale (width, height);
		setPos (right, top, initZ);
	}
	public void setScale (float w, float h)
	{
		if (makeSquare) {
			// Widths are scaled by the camera aspect, and makeSquare reuses the width as the
			// height.
			this.transform.localScale = new Vector3 (cam.aspect * w, cam.aspect * w, 1);
		} else {
			this.transform.localScale = new Vector3 (cam.aspect * w, h, 1);
		}
	}

	public void setPos (float x, float y, float z)
	{
		this.transform.localPosition = cam.ViewportToWorldPoint (new Vector3 (x, y, 0));
		// Depth always comes from initZ.
		this.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y, initZ);
	}
}
