using System;
using UnityEngine;

/// <summary>
/// Two angles come from Atan, and the factor turns them into degrees. With aspect 1 every
/// collider tilts 30; wider screens tilt the side pair further.
/// </summary>
[Serializable]
public class frustumCollision : MonoBehaviour
{
	public Transform col1;

	public Transform col2;

	public Transform col3;

	public Transform col4;

	public virtual void Awake()
	{
		float cotHalfFov = 1.73205f;
		float aspect = GetComponent<Camera>().aspect;
		float halfWidthAngle = Mathf.Atan(aspect / cotHalfFov) * 57.2958f;
		float halfHeightAngle = Mathf.Atan(1f / cotHalfFov) * 57.2958f;
		col1.transform.localRotation = Quaternion.Euler(0f - halfHeightAngle, 0f, 0f);
		col2.transform.localRotation = Quaternion.Euler(halfHeightAngle, 0f, 0f);
		col3.transform.localRotation = Quaternion.Euler(0f, halfWidthAngle, 0f);
		col4.transform.localRotation = Quaternion.Euler(0f, 0f - halfWidthAngle, 0f);
	}

	public virtual void Main()
	{
	}
}
