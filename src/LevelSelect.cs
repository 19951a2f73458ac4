/*
 * Touch controls for a sliding level list and quality buttons. Start spawns one selector per level
 * texture and one qselector per quality texture as children, filled from the parallel lists. While
 * closed, FixedUpdate lets one finger drag or tap the LevelLabel to open the list. While open, the
 * finger scrolls it with inertia, bouncing limits and snapping, and Escape or an upward pull
 * closes it. QualityIDHolder highlights the saved quality and reports taps to the dicedialog
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelect : MonoBehaviour {
	private Camera cam;
	public GameObject selector;
	public GameObject qselector;

	/// <summary>
	/// These lists are read by the same index as textures, so names, buytextures, fullVersion and
	/// levelID need at least textures.Count entries, and qualityID needs at least quality.Count.
	/// </summary>
	public List<string> names;
	public List<Texture> textures;
	public List<Texture> buytextures;
	public List<bool> fullVersion;
	public List<Texture> quality;
	public List<int> levelID;
	public List<int> qualityID;
	private float stepSize;

	private bool open = false;
	public GameObject bg;
	public GameObject bg2;

	private bool grab;
	private Vector3 grabPosition;
	/// <summary>
	/// offset is added to the scroll position and eased to zero while open, which slides the list
	/// in; force is the coasting velocity after release.
	/// </summary>
	private Vector3 offset;
	private Vector3 initPosition;
	private Vector3 targetPosition;
	private Vector3 force;

	private bool isFreeVersion = true;

	void Start () {
		GameObject dialog = GameObject.FindGameObjectWithTag("dicedialog") as GameObject;
		// An x position above 5 on the dicedialog object marks the free version, in which
		// fullVersion levels get their buy texture and the buy flag instead of a level ID.
		isFreeVersion = (dialog.transform.position.x > 5) ? true : false;
		cam = GameObject.FindGameObjectWithTag("GUICAM").GetComponent<Camera>();
		
		int i = 0;
		foreach(Texture t in textures){
			GameObject tmp = Instantiate(selector);
			tmp.transform.parent = transform;
			tmp.GetComponent<GUIElement>().setPos(0.5f,0.65f+(i*0.5f),0.9f);
			tmp.GetComponent<LevelIDHolder>().textmesh.text = names[i];
			if (isFreeVersion && fullVersion[i]){
				tmp.GetComponent<Renderer>().material.mainTexture = buytextures[i];
				tmp.GetComponent<LevelIDHolder>().buy = true;
			}else{
				tmp.GetComponent<Renderer>().material.mainTexture = t;
				tmp.GetComponent<LevelIDHolder>().levelID = levelID[i];
			}
			i += 1;
		}
		
		i = 0;
		foreach(Texture t in quality){
			GameObject tmp = Instantiate(qselector);
			tmp.transform.parent = transform;
			tmp.GetComponent<Renderer>().material.mainTexture = t;
			tmp.GetComponent<GUIElement>().setPos(0.2f+(i*0.2f),0.25f,1f);
			tmp.AddComponent<QualityIDHolder>().qID = qualityID[i];
			i += 1;
		}
		
		stepSize = cam.ViewportToWorldPoint(new Vector3(1.5f,0.0f,0.0f)).y;
		bg.transform.position = new Vector3(0.0f,1.0f,0.0f);
		offset = new Vector3(0.0f,1.0f,0.0f);
		targetPosition = Vector3.zero;
	}

	void FixedUpdate () {
		transform.localPosition = targetPosition+offset;
		if (open){
			if (Input.GetKeyDown(KeyCode.Escape)){
				closeSelector();
			}
			// Inside FixedUpdate deltaTime is the fixed step; at 0.02 s the factor is 0.08, so
			// each step removes about 8% of the remaining offset.
			offset = Vector3.Slerp(offset, Vector3.zero, Time.deltaTime*4.0f);
			bool wasGrabbed = grab;
			if (Input.touchCount == 1) {
				grab = true;
			}
			if (Input.touchCount == 0) {
				grab = false;
			}
			if(wasGrabbed != grab && grab){
				// Both points are negated and halved, so targetPosition becomes initPosition plus
				// half the finger's viewport movement, in the finger's direction.
				grabPosition = cam.ScreenToViewportPoint(-Input.GetTouch(0).position)*0.5f;
				initPosition = transform.localPosition;
			}
			if(grab) {
				targetPosition = initPosition+(grabPosition - cam.ScreenToViewportPoint(-Input.GetTouch(0).position)*0.5f);
				
				float x = targetPosition.x;
				float y = targetPosition.y;
				if (x < -0.03f){
					x = -0.03f;
				}
				if (x > 0.03f){
					x = 0.03f;
				}

				// Pulling above 0.2 closes the list, but only once the slide-in offset is under
				// 0.1, so a list still opening is not shut at once.
				if (y > 0.2f){
					if (offset.magnitude < 0.1f){
						closeSelector();
					}
				}
				// The lowest scroll is -(0.5*(Count-2))-0.4: with 6 textures that is -2.4, and
				// with one it is 0.1.
				if (y < -(0.5f*(textures.Count-2))-0.4f){
					y = -(0.5f*(textures.Count-2))-0.4f;
				}
				targetPosition = new Vector3(x,y,0.0f);
				Vector3 addForce = new Vector3(Input.GetTouch(0).deltaPosition.x/2000.0f,Input.GetTouch(0).deltaPosition.y/2000.0f,0.0f);
				// Touch movement in pixels over 2000 joins the previous force divided by 1.5, so
				// the last few steps mostly set the release speed.
				force = force/1.5f + addForce;
			}else{
				float x = targetPosition.x;
				float y = targetPosition.y;
				x += force.x;
				y += force.y;
				force.x = force.x*0.95f;
				force.y = force.y*0.95f;
				// Once force is below 0.001, x eases to 0 and y to the nearest stepSize multiple:
				// with stepSize 0.5, a y of -0.62 aims at -0.5 and moves to about -0.611.
				if (force.magnitude < 0.001f){
					x = x/1.08f;
					float mod = Mathf.Round(y/stepSize)*stepSize;
					y = mod+(y-mod)/(1.08f);
				}
				// Side walls reverse force at 70%, the top stop at 0.1 keeps its direction at half
				// strength, and the bottom reverses at 70%.
				if (x < -0.03f){
					x = -0.03f;
					force.x = -force.x*0.7f;
				}
				if (x > 0.03f){
					x = 0.03f;
					force.x = -force.x*0.7f;
				}
				if (y > 0.1f){
					y = 0.1f;
					force.y = force.y*0.5f;
				}
				if (y < -(0.5f*(textures.Count-2))-0.4f){
					y = -(0.5f*(textures.Count-2))-0.4f;
					force.y = -force.y*0.7f;
				}
				targetPosition = new Vector3(x,y,0.0f);
			}
		}else{
			if (Input.touchCount == 1) {
				if (!grab){
					// Only layer 5 is hit-tested; a touch on the object named LevelLabel records
					// bg's position and the touch point.
					int layerMask = 1 << 5;
					RaycastHit hit;
					if (Physics.Raycast(cam.ScreenToWorldPoint(Input.GetTouch(0).position), Vector3.forward, out hit, 100.0f, layerMask))
					{
						if (hit.collider.gameObject.name == "LevelLabel"){
							initPosition = bg.transform.position;
							grabPosition = cam.ScreenToViewportPoint(-Input.GetTouch(0).position);
							grab = true;
						}
					}
				}else{
					bg.transform.position = initPosition + (grabPosition - cam.ScreenToViewportPoint(-Input.GetTouch(0).position));
					if ((initPosition-bg.transform.position).magnitude > 0.25){
						openSelector();
					}
				}
			}
			
			// On release, a movement under 0.05 counts as a tap and opens the list; anything else
			// cancels, and bg eases back.
			if (Input.touchCount == 0 && grab){
				if ((initPosition-bg.transform.position).magnitude < 0.05){
					openSelector();
				}else{
					grab = false;
					initPosition = Vector3.zero;
					grabPosition = Vector3.zero;
				}
			}
		}
		
		if (!open){
			bg.transform.position = Vector3.Slerp(bg.transform.position,new Vector3(0.0f,1.0f,0.0f),Time.deltaTime*4.0f);
		}else{
			bg.transform.position = Vector3.Slerp(bg.transform.position,new Vector3(0.0f,0.0f,0.0f),Time.deltaTime*4.0f);
		}
	}
	
	/// <summary>
	/// targetPosition returns to the top, and offset 1.2 keeps the list shifted up until the next
	/// open, since offset only eases while open.
	/// </summary>
	private void closeSelector(){
		grab = false;
		initPosition = Vector3.zero;
		grabPosition = Vector3.zero;
		targetPosition = Vector3.zero;
		open = false;
		bg2.gameObject.SetActive(true);
		offset = new Vector3(0.0f,1.2f,0.0f);
	}
	
	private void openSelector(){
		grab = false;
		initPosition = Vector3.zero;
		grabPosition = Vector3.zero;
		open = true;
		bg2.gameObject.SetActive(false);
	}
}

/// <summary>
/// Quality button. It shows white when saved preference "q" equals qID. A tap sends setQuality to
/// the dicedialog object. `once` stops the same release from resending until a new touch begins.
/// </summary>
public class QualityIDHolder : MonoBehaviour{
	public int qID;
	private Camera cam;
	private bool touched = false;
	private bool lastTouchDown = false;
	public bool once = true;
	private Vector3 initTouch = Vector3.zero;
	private Vector3 endTouch = Vector3.zero;

	void Start () {
		cam = GameObject.FindGameObjectWithTag("GUICAM").GetComponent<Camera>();
	}

	void FixedUpdate(){
		// GetInt returns 0 when q was never saved, so the button with qID 0 starts highlighted.
		int q = PlayerPrefs.GetInt("q");

		if (q == qID){
			GetComponent<Renderer>().material.color = Color.white;
		}else{
			GetComponent<Renderer>().material.color = Color.gray;
		}
		
		if (!touched){
			if (Input.touchCount > 0 && !lastTouchDown){
				once = true;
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
				if (once && Physics.Raycast(cam.ScreenToWorldPoint(endTouch), Vector3.forward, out hit, 100.0f, layerMask))
				{
					if (hit.collider.gameObject == gameObject){
						GameObject gd = GameObject.FindGameObjectWithTag("dicedialog");
						gd.SendMessage("setQuality",qID);
						once = false;
					}
				}
			}
		}
	}
}
