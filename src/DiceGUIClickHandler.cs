/*
 * One tappable entry in the dice selector that shows how many dice of its level are stored in
 * PlayerPrefs under "Dice" plus the level id. A tap either sends that level to the dice dialog or,
 * when marked for purchase, asks the dialog to open the store. Its plus and min child colliders
 * change the stored count between 0 and 5 and make the dialog respawn its dice.
 */
using UnityEngine;

public class DiceGUIClickHandler : MonoBehaviour {


	public int levelID;
	public bool buy=false;
Camera cam;
public TextMesh text;
public GameObject bla;


private bool touched = false;
	private bool lastTouchDown = false;
	private Vector3 initTouch= Vector3.zero;
	private Vector3 endTouch= Vector3.zero;

	// Use this for initialization
	void Start () {
		cam = GameObject.FindGameObjectWithTag("GUICAM").GetComponent<Camera>();
		updateNumber();
if(buy){
bla.SetActive(false);
text.gameObject.SetActive(false);
}
	}

	public void updateNumber(){
		// An unset count reads as 1.
		int count = PlayerPrefs.GetInt("Dice"+levelID.ToString(),1);
		text.text = count.ToString();
	}

	void resetTouch(){
		initTouch= Vector3.zero;
		endTouch= Vector3.zero;
		touched=false;
	}

	void FixedUpdate () {
		
		
		
		
		if(!touched){
			// A touch counts only in the frame it begins, and the ray from the GUI camera on layer
			// 5 must hit this object or one of its direct children.
			if(Input.touchCount>0 && !lastTouchDown){
				initTouch = Input.GetTouch(0).position;
				int layerMask = 1<<5;
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenToWorldPoint(initTouch),Vector3.forward, out hit, 100, layerMask)){
					if(hit.collider.gameObject==this.gameObject){
						touched=true;
					
					}else if(hit.collider.transform.parent!=null){
						if(hit.collider.transform.parent.gameObject==this.gameObject){
							touched=true;
						
						}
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
					GameObject dia = GameObject.FindGameObjectWithTag("dicedialog");
					if(hit.collider.gameObject==this.gameObject){
						if(!buy){
							dia.BroadcastMessage("singleDice",levelID);
							// The parent relays updateNumber to every entry so all counters
							// refresh, then the selector closes.
							this.transform.parent.BroadcastMessage("updateNumber");
							this.transform.parent.gameObject.SendMessage("closeSelector");
						}else{
							dia.SendMessage("openStore");
						}
						resetTouch();
					}else if(hit.collider.transform.parent!=null && hit.collider.transform.parent.gameObject==this.gameObject){
								int count = PlayerPrefs.GetInt("Dice"+levelID.ToString(),1);
						// Plus does nothing at 5 and min nothing at 0; despawning before the write
						// and respawning after it rebuilds the dice with the new count.
						if(hit.collider.name=="plus" && count<5){
							if(!buy){
								dia.BroadcastMessage("despawndice");
								PlayerPrefs.SetInt("Dice"+levelID.ToString(),count+1);
								dia.BroadcastMessage("spawnAlldice");
								updateNumber();
							}
							resetTouch();
						}
						if(hit.collider.name=="min" && count>0){
							if(!buy){
								dia.BroadcastMessage("despawndice");
								PlayerPrefs.SetInt("Dice"+levelID.ToString(),count-1);
								dia.BroadcastMessage("spawnAlldice");
								updateNumber();
							}
							resetTouch();
						}
						
					}
				}
			}
			
		}
	}
}
