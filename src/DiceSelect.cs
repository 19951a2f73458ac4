/*
 * Builds one selector entry per texture under this object, then runs a small state machine each
 * fixed step on a shared grab flag. While closed, a drag or tap on the collider named DiceLabel
 * pulls the bg panel and opens the list. While open, one-finger drags scroll it, release lets it
 * coast with decaying momentum and settle on the nearest step, and pulling past the top or
 * pressing Escape closes it. Panel and list ease toward their targets each step, so opening and
 * closing animate.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Swipe-down list of dice that opens from a label, scrolls with momentum and snaps to items.
/// </summary>
public class DiceSelect : MonoBehaviour
{

	Camera cam;
	public GameObject selector;
	public List<Texture> textures; 
	public List<Texture> buytextures; 
	public List<int> levelID;
	public List<bool> fullVersion;


	private float stepSize;
	private bool open=false;
	public GameObject bg;
	 public GameObject bg2;

	private bool grab=false;
	private Vector3 grabPosition;
	private Vector3 offset;
	private Vector3 initPosition;
	private Vector3 targetPosition;
	private Vector3 force;
private bool isFreeVersion = true;


	// Use this for initialization
	void Start ()
	{
		cam = GameObject.FindGameObjectWithTag ("GUICAM").GetComponent<Camera> ();
		int i = 0;
		GameObject dice = GameObject.FindGameObjectWithTag("dicedialog");
		// The free version is inferred from where the dice dialog sits: an x above 5 means free.
		isFreeVersion = (dice.transform.position.x>5);
		foreach (Texture t in textures) {
			GameObject bla = Instantiate(selector);
			bla.transform.parent = this.transform;
			// In the free version, entries flagged in fullVersion get the purchase texture and the
			// buy flag instead of a level id.
			if(isFreeVersion && fullVersion[i]){
				bla.GetComponent<Renderer>().material.mainTexture = buytextures[i];
				bla.GetComponent<DiceGUIClickHandler>().buy = true;
				print("1 "+isFreeVersion);
			}else{
				print("2 "+isFreeVersion);
				bla.GetComponent<Renderer>().material.mainTexture = t;
				bla.GetComponent<DiceGUIClickHandler>().levelID = levelID[i];
			}
			// This runs after the entry's own Awake placement, so this layout wins; entries sit
			// half a viewport apart, at 0.35, 0.85, 1.35 and so on.
			bla.GetComponent<GUIElement>().setPos(0.5f,0.35f+i*0.5f,0.9f);
			i++;
		}
		stepSize = cam.ViewportToWorldPoint(new Vector3(1.5f,0,0)).y;
		bg.transform.position = new Vector3(0,1f,0);
		offset = new Vector3(0,1,0);
		targetPosition = Vector3.zero;
	}

	void FixedUpdate(){
		this.transform.localPosition = targetPosition+offset;
		
		if(open){
			
			//esc
			if(Input.GetKeyDown(KeyCode.Escape)){
			closeSelector();
			}
			
			offset = Vector3.Slerp(offset,Vector3.zero, Time.deltaTime*4);
			
			
			//check update Grab
			
			bool grabchange = grab;
			if(Input.touchCount==1){
				grab=true;
			}
			if(Input.touchCount==0){
				grab=false;
			}
			grabchange = !(grabchange == grab);
			
			if(grabchange){
				
				if(grab){
					// Positions are negated and halved, so a finger moving up a tenth of the
					// screen moves the list up 0.05.
					grabPosition = cam.ScreenToViewportPoint(-Input.GetTouch(0).position)*0.5f;
					initPosition = this.transform.localPosition;
				}
			}
			
			if(grab){
				
				
				targetPosition = initPosition + (grabPosition - cam.ScreenToViewportPoint(-Input.GetTouch(0).position)*0.5f);
				
				float x = targetPosition.x;
				float y = targetPosition.y;
				
				if(x< -0.03f){
					x= -0.03f;
				}
				if(x> 0.03f){
					x= 0.03f;
				}
				// Pulling past 0.2 closes, but only once the opening slide has nearly finished.
				if(y>0.2f && offset.magnitude<0.1){
					closeSelector();
				}
				// The lowest scroll position depends on the entry count; with four textures it is
				// -1.18.
				if(y< -(0.5f*(textures.Count-2))-0.18f){
					y= -(0.5f*(textures.Count-2))-0.18f;
				}
				
				targetPosition = new Vector3(x,y,0);
				Vector3 f = new Vector3(Input.GetTouch(0).deltaPosition.x/2000,Input.GetTouch(0).deltaPosition.y/2000,0);
				// New momentum is the latest touch delta divided by 2000 plus two thirds of the
				// previous momentum.
				force = force/1.5f+f;
			}else{
				
				
				float x = targetPosition.x;
				float y = targetPosition.y;
				
				x+=force.x;
				y+=force.y;
				
				force.x = force.x * 0.95f;
				force.y = force.y * 0.95f;
				
				// When momentum has nearly died, x eases toward 0 and y toward the nearest
				// multiple of stepSize, closing about 7% of the gap per step.
				if(force.magnitude<0.001f){
					x/=1.08f;
					
					float targetY = Mathf.Round(y/stepSize )*stepSize;
					y=targetY+(y-targetY)/1.08f;
					
					
				}
				if(x< -0.03f){
					x= -0.03f;
					force.x = -force.x*0.7f;
				}
				if(x> 0.03f){
					x= 0.03f;
					force.x = -force.x*0.7f;
				}
				
				
				if(y>0.1f){
					y=0.1f;
					force.y = force.y*0.5f;
				}
				if(y< -(0.5f*(textures.Count-2))-0.2f){
					y= -(0.5f*(textures.Count-2))-.2f;
					force.y = -force.y*0.7f;
				}
				
				targetPosition = new Vector3(x,y,0);
				
				
			}
		}else{
			
			
			if(Input.touchCount==1){
				if(!grab){
					int layerMask = 1<<5;
					RaycastHit hit;
					if (Physics.Raycast(cam.ScreenToWorldPoint(Input.GetTouch(0).position),Vector3.forward, out hit, 100, layerMask)){
						
						
						if(hit.collider.gameObject.name == "DiceLabel"){
							initPosition = bg.transform.position;
							grabPosition = cam.ScreenToViewportPoint(-Input.GetTouch(0).position);
							grab = true;
						}
					}
				}else{
					bg.transform.position = initPosition+(grabPosition - cam.ScreenToViewportPoint(-Input.GetTouch(0).position));
					
					Vector3 p = initPosition - bg.transform.position;
					// Dragging the panel more than 0.25 opens the list; on release, a move under
					// 0.05 counts as a tap and opens it too, otherwise the grab is dropped.
					if(p.magnitude>0.25){
						openSelector();
					}
				}
			}
			
			if(Input.touchCount==0 && grab){
				Vector3 p = initPosition - bg.transform.position;
				if(p.magnitude<0.05){
					openSelector();
				}else{
					
					grab = false;
					initPosition = Vector3.zero;
					grabPosition = Vector3.zero;
				}
			}
		}
		
		if(!open){
			bg.transform.position = Vector3.Slerp(bg.transform.position,new Vector3(0,1f,0), Time.deltaTime*4);
		}else{
			bg.transform.position = Vector3.Slerp(bg.transform.position,new Vector3(0,0f,0), Time.deltaTime*4);
		}
	}
	
	
	
	
	void closeSelector(){
		grab = false;
		initPosition = Vector3.zero;
		grabPosition = Vector3.zero;
		targetPosition = Vector3.zero;
		open = false;
		offset = new Vector3(0,1.2f,0);
		bg2.gameObject.SetActive(true);
	}
	void openSelector(){
		grab = false;
		initPosition = Vector3.zero;
		grabPosition = Vector3.zero;
		// grab is cleared so a finger still down after opening is seen as a new grab in the open
		// state and records its own start point.
		open = true;
		bg2.gameObject.SetActive(false);
	}
	
}
