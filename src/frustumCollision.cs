using System;
using UnityEngine;

/// <summary>
/// Three angles come from Atan, and the factor turns them into degrees. With aspect 1 every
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
		float num = 1.73205f;
		float aspect = GetComponent<Camera>().aspect;
		float num2 = 1f;
		float num3 = Mathf.Atan(aspect / num) * 57.2958f;
		float num4 = Mathf.Atan(num2 / num) * 57.2958f;
		col1.transform.localRotation = Quaternion.Euler(0f - num4, 0f, 0f);
		col2.transform.localRotation = Quaternion.Euler(num4, 0f, 0f);
		col3.transform.localRotation = Quaternion.Euler(0f, num3, 0f);
		col4.transform.localRotation = Quaternion.Euler(0f, 0f - num3, 0f);
	}

	public virtual void Main()
	{
	}
}
