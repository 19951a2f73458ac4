/*
 * A tappable entry: a short touch that starts and ends on its own collider, cast from the GUI
 * camera on layer 5, sends its level id to the dice dialog through setWorld, or opens the store
 * when buy is set.
 */
using UnityEngine;

public class LevelIDHolder : MonoBehaviour {


	public int levelID;
	public bool buy=false;

	public TextMesh textmesh;
	
	Camera cam;
	
	private bool touched = false;
	private bool lastTouchDown = false;
	private Vector3 initTouch= Vector3.zero;
	private Vector3 endTouch= Vector3.zero;
	
	void resetTouch(){
		initTouch= Vector3.zero;
		endTouch= Vector3.zero;
		touched=false;
	}

	// Use this for initialization
	void Start () {
	cam = GameObject.FindGameObjectWithTag("GUICAM").GetComponent<Camera>();
	}
	
	void FixedUpdate () {
		
		
		
		
		if(!touched){
			// A touch is claimed only in its first frame, so a finger that slides onto the object
			// later is ignored.
			if(Input.touchCount>0 && !lastTouchDown){
				initTouch = Input.GetTouch(0).position;
				int layerMask = 1<<5;
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenToWorldPoint(initTouch),Vector3.forward, out hit, 100, layerMask)){
					if(hit.collider.gameObject==this.gameObject){
						touched=true;
					}
				}
			}
		}
		
		
		lastTouchDown=Input.touchCount>0;
		if(Input.touchCount>0 && touched){
			endTouch= Input.GetTouch(0).position;
		}
		
		if(Input.touchCount==0){
			touched=false;
			
			Vector3 diff = endTouch-initTouch;
			// Movement of 10 pixels or more between press and release is treated as a drag, not a
			// tap.
			if(diff.magnitude<10){
				int layerMask = 1<<5;
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenToWorldPoint(endTouch),Vector3.forward, out hit, 100, layerMask)){
					if(hit.collider.gameObject==this.gameObject){
								GameObject dice = GameObject.FindGameObjectWithTag("dicedialog");
						if(!buy){
							dice.SendMessage("setWorld",levelID);
						}else{
							dice.SendMessage("openStore");
						}
						resetTouch();
					}
				}
			}
			
		}
	}
}
