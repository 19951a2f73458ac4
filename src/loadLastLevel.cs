/*
 * Applies the saved quality level, waits briefly, then loads the saved level, with defaults of
 * quality 0 and level 1.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class loadLastLevel : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("q", 0), true);
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel(PlayerPrefs.GetInt("level", 1));
	}

	public virtual void Main()
	{
	}
}
