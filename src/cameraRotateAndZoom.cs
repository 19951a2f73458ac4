/*
 * Drives a touch camera. One finger blends between two anchor points and orbits them, and two
 * fingers pinch to change the field of view. Each physics step the camera eases toward a pose
 * interpolated between the anchors, and each anchor's local rotation is rebuilt from its Start
 * angles plus clamped offsets.
 */
using System;
using UnityEngine;

[Serializable]
public class cameraRotateAndZoom : MonoBehaviour
{
	private float relScaleSnap;

	private float relScale;

	private float oldScale;

	public Camera cam;

	public Transform cameraPointA;

	public Transform cameraPointB;

	private float rotx;

	private float roty;

	private float initrotxa;

	private float initrotya;

	private float initrotxb;

	private float initrotyb;

	public float rothoek;

	public float mixCamPoint;

	public cameraRotateAndZoom()
	{
		relScaleSnap = 30f;
		relScale = 30f;
		rothoek = 25f;
		mixCamPoint = 0.5f;
	}

	public virtual void Start()
	{
		initrotxa = cameraPointA.transform.localRotation.eulerAngles.x;
		initrotya = cameraPointA.transform.localRotation.eulerAngles.y;
		initrotxb = cameraPointB.transform.localRotation.eulerAngles.x;
		initrotyb = cameraPointB.transform.localRotation.eulerAngles.y;
	}

	public virtual void FixedUpdate()
	{
		Vector3 position = Vector3.Lerp(cameraPointA.transform.position, cameraPointB.transform.position, mixCamPoint);
		Quaternion rotation = Quaternion.Slerp(cameraPointA.transform.rotation, cameraPointB.transform.rotation, mixCamPoint);
		cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, rotation, Time.deltaTime * 2f);
		cam.transform.position = Vector3.Slerp(cam.transform.position, position, Time.deltaTime * 2f);
		if (Input.touchCount == 1)
		{
			// 400 pixels of vertical drag span the whole 0..1 blend, where 0 is anchor A.
			mixCamPoint -= Input.GetTouch(0).deltaPosition.y / 400f;
			if (!(mixCamPoint >= 0f))
			{
				mixCamPoint = 0f;
			}
			if (!(mixCamPoint <= 1f))
			{
				mixCamPoint = 1f;
			}
			rotx += Input.GetTouch(0).deltaPosition.x / 4f;
			roty += Input.GetTouch(0).deltaPosition.y / 4f;
		}
		if (Input.touchCount >= 2)
		{
			float narrow = Screen.width / 4;
			float wide = Screen.width / 2;
			Vector2 spread = Input.GetTouch(0).position - Input.GetTouch(1).position;
			// Maps finger spread between a quarter and half of the screen width onto 0..30; on a
			// 1000-pixel screen a 375-pixel spread gives 15.
			float scale = (spread.magnitude - narrow) / (wide - narrow) * 30f;
			// -1 marks a fresh pinch, so the first two-finger step adds no change.
			if (oldScale == -1f)
			{
				oldScale = scale;
			}
			// Spreading the fingers lowers relScale and so narrows the view.
			relScale += (oldScale - scale) / 4f;
			oldScale = scale;
			if (!(relScale >= 0f))
			{
				relScale = 0f;
			}
			if (!(relScale <= 30f))
			{
				relScale = 30f;
			}
		}
		else
		{
			oldScale = -1f;
		}
		// The field of view follows relScale by a tenth of the gap per step, within 30 to 60
		// degrees.
		relScaleSnap += (relScale - relScaleSnap) / 10f;
		cam.fov = 30f + relScaleSnap;
		// Orbit range shrinks as the view widens: relScale 30 allows no rotation, and 0 allows the
		// full plus or minus rothoek.
		float limitFactor = 1f - relScale / 30f;
		if (!(rotx <= rothoek * limitFactor))
		{
			rotx = rothoek * limitFactor;
		}
		if (!(rotx >= (0f - rothoek) * limitFactor))
		{
			rotx = (0f - rothoek) * limitFactor;
		}
		if (!(roty <= rothoek * limitFactor))
		{
			roty = rothoek * limitFactor;
		}
		if (!(roty >= (0f - rothoek) * limitFactor))
		{
			roty = (0f - rothoek) * limitFactor;
		}
		cameraPointA.transform.localRotation = Quaternion.Euler(initrotxa + roty, 0f, 0f) * Quaternion.Euler(0f, initrotya - rotx, 0f);
		cameraPointB.transform.localRotation = Quaternion.Euler(initrotxb + roty, 0f, 0f) * Quaternion.Euler(0f, initrotyb - rotx, 0f);
	}

	public virtual void Main()
	{
	}
}
