/*
 * Applies the saved quality level, then loads the saved scene index, 5 by default.
 */
using UnityEngine;

public class Loader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("q",0), true);
		Application.LoadLevel(PlayerPrefs.GetInt("level",5));
	}
}
