/*
 * Menu controls: open and close the menu, show one option panel at a time, pick a world and open
 * store pages. Start shows panel 0, hides the menu and leaves the Sex controls locked, with only
 * the buy buttons visible and SexImage set to sexFreeImage without its Button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class menuHandler : MonoBehaviour {
    public GameObject menu, openButton, buyButton;
    public GameObject SexAddButton, SexRemoveButton, SexBuyButton;
	public Image SexImage;
    public Sprite sexFreeImage;

	public List<GameObject> panels; 

	// Use this for initialization
	void Start () {
		OpenOption(0);
		CloseMenu ();
        SexAddButton.SetActive(false);
        SexRemoveButton.SetActive(false);
        SexBuyButton.SetActive(true);
        buyButton.SetActive(true);
        SexImage.sprite = sexFreeImage;
        Destroy(SexImage.gameObject.GetComponent<Button>());
	}
	
	public void OpenMenu(){
		menu.SetActive (true);
		openButton.SetActive (false);
	}
	
	public void CloseMenu(){
		menu.SetActive (false);
		openButton.SetActive (true);
	}
	
	/// <summary>
	/// Hides every panel before showing panels[index]. The index must be within panels.
	/// </summary>
	public void OpenOption(int index){
		foreach (GameObject panel in panels){
			panel.SetActive(false);
		}
		panels[index].SetActive(true);
	}
	
	/// <summary>
	/// Unloads the ADS component if an object tagged ADS has one, saves id under the PlayerPrefs
	/// key level, then loads build scene 0.
	/// </summary>
	public void setWorld(int id){
		GameObject adsObj = GameObject.FindGameObjectWithTag("ADS");
		if (adsObj != null) {
			ADS ads = adsObj.GetComponent<ADS>();
			if (ads != null){
				ads.unload();
			}
		}
		
		PlayerPrefs.SetInt("level", id);
		SceneManager.LoadScene(0);
	}

    /// <summary>
    /// Opens a store listing through the platform URL handler.
    /// </summary>
    public void rateThisGame()
    {
        Application.OpenURL("market://details?id=com.Valrotia.RomanticDiceFREE");
    }

    public void buyThisGame()
    {
        Application.OpenURL("market://details?id=com.Valrotia.RomanticDice");
    }
}
