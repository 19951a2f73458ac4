/*
 * Applies and saves audio and graphics options. Start restores the volume and three camera effects
 * from PlayerPrefs, and each setter saves its key, switches its effect on Camera.main and syncs
 * its toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
public class optionsHandler : MonoBehaviour {
	public Text volumeText;
	public Slider volumeSlider;
	
	public Toggle aoToggle;
	public Toggle bToggle;
	public Toggle vToggle;
	public Toggle gToggle;

	// Use this for initialization
	void Start () {
        AudioListener.volume = PlayerPrefs.GetFloat("volume", 1.0f);
        volumeSlider.value = AudioListener.volume;
        // Shows the slider value as a truncated percentage, so 0.756 reads Volume 75%.
        volumeText.text = "Volume "+((int)(volumeSlider.value*100)).ToString()+"%";
		
		setAmbientOcclusion(PlayerPrefs.GetInt("option-ao", 0) == 1);
		setBloom(PlayerPrefs.GetInt("option-b", 0) == 1);
		setVignette(PlayerPrefs.GetInt("option-v", 0) == 1);
        // Gravity is only saved and shown on its toggle here.
        setRealGravity(PlayerPrefs.GetInt("gravity", 0) == 1);
	}
	
	public void setRealGravity (bool state) {
		PlayerPrefs.SetInt("gravity", state?1:0);
		gToggle.isOn = state;
	}
	
	public void setAmbientOcclusion (bool state){
		PlayerPrefs.SetInt("option-ao", state?1:0);
		Camera.main.GetComponent<ScreenSpaceAmbientOcclusion>().enabled = state;
		aoToggle.isOn = state;
	}
	
	public void setBloom (bool state){
		PlayerPrefs.SetInt("option-b", state?1:0);
		Camera.main.GetComponent<Bloom>().enabled = state;
		bToggle.isOn = state;
	}
	
	public void setVignette (bool state){
		PlayerPrefs.SetInt("option-v", state?1:0);
		Camera.main.GetComponent<VignetteAndChromaticAberration>().enabled = state;
		vToggle.isOn = state;
	}
	
	public void setVolume (float volume){
		AudioListener.volume = volume;
        PlayerPrefs.SetFloat("volume", volume);
        volumeText.text = "Volume " + ((int)(volumeSlider.value*100)).ToString() + "%";
    }
    
    /// <summary>
    /// Level 0 turns all three effects off and level 3 turns them on, while other levels leave them
    /// as they are. The level is saved as q, which QualityIDHolder reads.
    /// </summary>
    public void setQuality (int num){
        if (num == 0)
        {
            setAmbientOcclusion(false);
            setBloom(false);
            setVignette(false);
        }
        if (num == 3)
        {
            setAmbientOcclusion(true);
            setBloom(true);
            setVignette(true);
        }
        GetComponent<AudioSource>().Play();
    	QualitySettings.SetQualityLevel(num,true);
    	PlayerPrefs.SetInt("q", num);
        // Needs a child named DiceFactory, whose dice are despawned and then spawned again.
        DiceFactory factory = transform.FindChild("DiceFactory").GetComponent<DiceFactory>();
        factory.despawndice();
    	factory.spawnAlldice();
    }
    
    /// <summary>
    /// Flips between off and full volume through the slider, whose setVolume applies and saves it.
    /// </summary>
    public void toggleSound(){
        // A volume of 0.4 counts as off here and jumps to 1.
        volumeSlider.value = AudioListener.volume > 0.5f ? 0.0f : 1.0f;
    }
    
    public void openStore(){
    	// Plays the click sound before the store page opens.
    	GetComponent<AudioSource>().Play();
		Application.OpenURL ("market://details?q=pname:com.Valrotia.RomanticDice/");
	}
}
