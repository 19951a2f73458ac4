/*
 * A settings panel that slides up from below when Escape, Menu or Space is pressed and closes on
 * the next press, but only while PlayerPrefs UseOldMenu is 0. Closing it reactivates bg and bg2.
 * Small touch buttons in the same file close a panel by sending it closeSelector, or send
 * toggleSound to the dicedialog object and show the matching sound texture. resizetoScreen
 * stretches an object to the main camera's view.
 */
using UnityEngine;

public class SettingSelect : MonoBehaviour {
	private Camera cam;
	private float stepSize;
	
	private bool open = false;
	public GameObject bg;
	public GameObject bg2;
	public GameObject bg3;
	
	private Vector3 offset;
	private Vector3 targetPosition;
	private Vector3 force;

	/// <summary>
	/// menuOpen flips on each rising edge of the key state, and lastMenuKeyPress holds the previous
	/// step's state.
	/// </summary>
	private bool menuKeyPress = false;
	private bool lastMenuKeyPress = false;
	private bool menuOpen = false;

	void Start () {
		cam = GameObject.FindGameObjectWithTag("GUICAM").GetComponent<Camera>();
		stepSize = cam.ViewportToWorldPoint(new Vector3(1.5f,0.0f,0.0f)).y;
		
		// The panel and bg3 start one unit below rest, and offset shrinks only while open.
		bg3.transform.position = new Vector3(0.0f,-1.0f,0.0f);
		offset = new Vector3(0.0f,-1.0f,0.0f);
		targetPosition = Vector3.zero;
		open = false;
	}
	
	void FixedUpdate () {
		// Any nonzero UseOldMenu skips input and animation, freezing the panel where it is.
		int useOldMenu = PlayerPrefs.GetInt("UseOldMenu", 0);
		if (useOldMenu == 0){
			transform.localPosition = targetPosition+offset;
		
			if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu) || Input.GetKey(KeyCode.Space)){
				menuKeyPress = true;
			}else{
				menuKeyPress = false;
			}	
		
			if (!lastMenuKeyPress && menuKeyPress){
				menuOpen = !menuOpen;
			}
		
			if (open){
				offset = Vector3.Slerp(offset, Vector3.zero, Time.deltaTime*4.0f);
				// With one press, menuOpen turns true and the panel opens; a second press turns it
				// false and closes it.
				if (lastMenuKeyPress != menuKeyPress && !menuOpen){
					closeSelector();
				}
			}else{
				if (lastMenuKeyPress != menuKeyPress && menuOpen){
					openSelector();
				}
			}
		
			// This is stored after the checks so the next step compares against this one.
			lastMenuKeyPress = menuKeyPress;
		
			if (!open){
				bg3.transform.position = Vector3.Slerp(bg3.transform.position,new Vector3(0.0f,-1.0f,0.0f),Time.deltaTime*4.0f);
			}else{
				bg3.transform.position = Vector3.Slerp(bg3.transform.position,new Vector3(0.0f,0.0f,0.0f),Time.deltaTime*4.0f);
			}
		}
	}
	
	private void closeSelector(){
		open = false;
		// menuOpen is cleared here too, so after a close from a close button the next key press
		// opens the panel again.
		menuOpen = false;
		bg2.gameObject.SetActive(true);
		bg.gameObject.SetActive(true);
		offset = new Vector3(0.0f,-1.0f,0.0f);
	}
	
	private void openSelector(){
		open = true;
		bg2.gameObject.SetActive(false);
		bg.gameObject.SetActive(false);
	}
}

public class guiCloseButton : MonoBehaviour {
	public GameObject toClose;
	private Camera cam;
	private bool touched = false;
	private bool lastTouchDown = false;
	private Vector3 initTouch = Vector3.zero;
	private Vector3 endTouch = Vector3.zero;
	
	void resetTouch(){
		initTouch = Vector3.zero;
		endTouch = Vector3.zero;
		touched = false;
	}
	
	void Start () {
		cam = GameObject.FindGameObjectWithTag("GUICAM").GetComponent<Camera>();
	}
	
	void FixedUpdate(){
		// A press starts only on the first step a touch appears, and counts only if it lands on
		// this object on layer 5 within 100 units.
		if (!touched){
			if (Input.touchCount > 0 && !lastTouchDown){
				initTouch = Input.GetTouch(0).position;
				int layerMask = 1 << 5;
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenToWorldPoint(initTouch), Vector3.forward, out hit, 100.0f, layerMask))
				{
					if (hit.collider.gameObject == gameObject){
						touched = true;
					}
				}
			}
		}
		
		lastTouchDown = Input.touchCount > 0;
		if (Input.touchCount > 0 && touched){
			endTouch = Input.GetTouch(0).position;
		}
		
		if (Input.touchCount == 0){
			touched = false;
			// A release within 10 pixels of the press is a tap; SendMessage can reach a private
			// closeSelector on toClose.
			if ((endTouch - initTouch).magnitude < 10.0f){
				int layerMask = 1 << 5;
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenToWorldPoint(endTouch), Vector3.forward, out hit, 100.0f, layerMask))
				{
					if (hit.collider.gameObject == gameObject){
						toClose.SendMessage("closeSelector");
						resetTouch();
					}
				}
			}
		}
	}
}

public class guiSoundButton : MonoBehaviour {
	private Camera cam;
	public Texture soundOnTexture;
	public Texture soundOffTexture;
	
	private bool touched = false;
	private bool lastTouchDown = false;
	private Vector3 initTouch = Vector3.zero;
	private Vector3 endTouch = Vector3.zero;
	
	void Start () {
		cam = GameObject.FindGameObjectWithTag("GUICAM").GetComponent<Camera>();
	}
	
	void resetTouch(){
		initTouch = Vector3.zero;
		endTouch = Vector3.zero;
		touched = false;
	}
	
	void FixedUpdate(){
		
		// Uses the same 0.5 volume threshold as optionsHandler.toggleSound.
		if (AudioListener.volume > 0.5f){
			GetComponent<Renderer>().material.mainTexture = soundOnTexture;
		}else{
			GetComponent<Renderer>().material.mainTexture = soundOffTexture;
		}
		
		if (!touched){
			if (Input.touchCount > 0 && !lastTouchDown){
				initTouch = Input.GetTouch(0).position;
				int layerMask = 1 << 5;
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenToWorldPoint(initTouch), Vector3.forward, out hit, 100.0f, layerMask))
				{
					if (hit.collider.gameObject == gameObject){
						touched = true;
					}
				}
			}
		}
		
		lastTouchDown = Input.touchCount > 0;
		if (Input.touchCount > 0 && touched){
			endTouch = Input.GetTouch(0).position;
		}
		
		if (Input.touchCount == 0){
			touched = false;
			if ((endTouch - initTouch).magnitude < 10.0f){
				int layerMask = 1 << 5;
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenToWorldPoint(endTouch), Vector3.forward, out hit, 100.0f, layerMask))
				{
					if (hit.collider.gameObject == gameObject){
						GameObject gd = GameObject.FindGameObjectWithTag("dicedialog");	
						gd.SendMessage("toggleSound");
						resetTouch();
					}
				}
			}
		}
	}
}

public class resizetoScreen : MonoBehaviour{

	void Start () {
		resizeToScreen();
	}
	
	/// <summary>
	/// For example, orthographicSize 5 on a 1920x1080 screen gives a 10 by 17.78 world view, so the
	/// scale becomes 1.778 on x and 1 on z for a 10-unit object.
	/// </summary>
	private void resizeToScreen(){ 
		transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		float width = 10f; // your image original width
		float height = 10f; // your image original height
		
		float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		transform.localScale = new Vector3(
		worldScreenWidth / width,
		1.0f,
		worldScreenHeight / height);
	}
}
