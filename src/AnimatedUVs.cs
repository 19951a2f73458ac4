/*
 * Scrolls a texture on one of the renderer's materials by adding the rate, scaled by frame time,
 * to a stored offset each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimatedUVs : MonoBehaviour
{
	public int materialIndex;

	public Vector2 uvAnimationRate;

	public string textureName;

	private Vector2 uvOffset;

	public AnimatedUVs()
	{
		uvAnimationRate = new Vector2(1f, 0f);
		textureName = "_MainTex";
		uvOffset = Vector2.zero;
	}

	public virtual void LateUpdate()
	{
		// The offset keeps growing while the renderer is disabled, so scrolling resumes further
		// along.
		uvOffset += uvAnimationRate * Time.deltaTime;
		if (GetComponent<Renderer>().enabled)
		{
			GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
		}
	}

	public virtual void Main()
	{
	}
}
