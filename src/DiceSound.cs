/*
 * Plays one of three hit clips when a collision begins. Volume is scaled by impact speed, and a
 * new sound is only allowed after the whole-second mark following the last one.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class DiceSound : MonoBehaviour
{
	public AudioClip hit1;

	public AudioClip hit2;

	public AudioClip hit3;

	private float impactSoundThreshold;

	private int lastTime;

	public DiceSound()
	{
		impactSoundThreshold = 0.25f;
	}

	public virtual void OnCollisionStay(Collision collision)
	{
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		PlayCollisionSound(collision);
	}

	public virtual void PlayCollisionSound(Collision collision)
	{
		// The hit must be faster than 0.25, and Time.time must be past the truncated last play
		// time plus one; a hit at 3.7 s stores 3, so the next can sound after 4.0 s.
		if (!(collision.relativeVelocity.magnitude <= impactSoundThreshold) && !(Time.time <= lastTime + 1))
		{
			int pick = Random.Range(0, 3);
			if (pick == 0)
			{
				GetComponent<AudioSource>().clip = hit1;
			}
			else if (pick == 1)
			{
				GetComponent<AudioSource>().clip = hit2;
			}
			else if (pick == 2)
			{
				GetComponent<AudioSource>().clip = hit3;
			}
			else
			{
				GetComponent<AudioSource>().clip = hit1;
			}
			// Volume rises from 0 to 1 as speed goes from 0.25 to 1.0, and faster hits stay at 1.
			float volume = Mathf.InverseLerp(impactSoundThreshold, impactSoundThreshold * 4f, collision.relativeVelocity.magnitude);
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().Play();
			lastTime = (int)Time.time;
		}
	}

	public virtual void Main()
	{
	}
}
