using UnityEngine;

/// <summary>
/// me stays null until this Start runs, and the object survives scene loads.
/// </summary>
public class Global : MonoBehaviour {
	public static Global me;

	// Use this for initialization
	void Start () {
		me=this;
		DontDestroyOnLoad(gameObject);
	}
	

}
