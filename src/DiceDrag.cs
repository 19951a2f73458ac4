/*
 * Gives a die a random spin and upward throw when it starts, then each frame keeps it awake and on
 * screen, lets one touch drag it and fling it on release, rethrows it when a short tap ends, and
 * points gravity along the device tilt. The static dontDOit flag is shared by every die and blocks
 * rethrows and pickup once a touch is held past half a second, several fingers are down or a drag
 * has begun; it clears only when no touch remains.
 */
using UnityEngine;

public class DiceDrag : MonoBehaviour {
	
	Vector3 acc;
	bool dragObject = false;
	Vector3 lastTouchPoint;
	Camera cam;
	void Start () {
		float throwForceAmount = 5.0f;
		cam = Camera.main;
		float rotateForceAmount = 10f;
		GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(-rotateForceAmount,rotateForceAmount),
		                                      Random.Range(-rotateForceAmount,rotateForceAmount),
		                                      Random.Range(-rotateForceAmount,rotateForceAmount)));


		GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-throwForceAmount,throwForceAmount),
		                                               Random.Range(throwForceAmount,throwForceAmount*2),
		                                               Random.Range(-throwForceAmount,throwForceAmount)), ForceMode.Impulse);
		
		// Seeds lastTouchPoint so a release has a target even before any drag raycast has hit.
		lastTouchPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
	}

	public static bool dontDOit = true;
	float startTime;
	void Update () {
		
		// A sleeping body would ignore the gravity changes made below, so it is woken every frame.
		if (GetComponent<Rigidbody>().IsSleeping ())
						GetComponent<Rigidbody>().WakeUp ();
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes (Camera.main);
		// Once the renderer bounds leave the main camera's view, the die is moved back to the
		// Respawn-tagged object.
		if(!GeometryUtility.TestPlanesAABB(planes,GetComponent<Renderer>().bounds)){
			transform.position = GameObject.FindGameObjectWithTag("Respawn").transform.position;
		}

		foreach(Touch touch in Input.touches){
			if(touch.phase ==  TouchPhase.Began){
				startTime = Time.time;
				
			}
			// A tap that began on the die has already started a drag and set dontDOit, so only
			// short taps elsewhere reach this rethrow.
			if(touch.phase ==  TouchPhase.Ended && dontDOit==false){
				float throwForceAmount = 5.0f;
				float rotateForceAmount = 10000000f;
				GetComponent<Rigidbody>().AddTorque(Random.Range(-rotateForceAmount,rotateForceAmount),
				                                 Random.Range(-rotateForceAmount,rotateForceAmount),
				                                 Random.Range(-rotateForceAmount,rotateForceAmount),ForceMode.Impulse);
				
				GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-throwForceAmount,throwForceAmount),
				                                               Random.Range(throwForceAmount,throwForceAmount*2),
				                                               Random.Range(-throwForceAmount,throwForceAmount)), ForceMode.Impulse);
				
			}
		}
		
		
		if(Input.touchCount == 0){
			dontDOit = false;
			if(dragObject) {
				dragObject = false;
				GetComponent<Rigidbody>().useGravity = true;
				// The flick is horizontal only: a last touch point 0.2 units away at deltaTime
				// 0.02 gives a speed of 0.2 * 1500 * 0.02 = 6.
				Vector3 force = lastTouchPoint-transform.position;
				force.y =0;
				GetComponent<Rigidbody>().velocity = force*1500*Time.deltaTime;
			}
		}
		// A single touch held longer than half a second no longer counts as a tap.
		if(Input.touchCount == 1)
			if(Time.time-startTime>0.5)
				dontDOit = true;
		if(Input.touchCount >1)
				dontDOit = true;
		if(PlayerPrefs.GetInt("gravity", 1)==1){
			Vector3 temp = Input.acceleration;
			// Device axes are swapped into world axes: a phone lying face up reads about (0,0,-1),
			// which becomes (0,-1,0) and gives ordinary downward gravity.
			acc=new Vector3(temp.x,temp.z,temp.y);
			
			// Readings under 0.1 in magnitude fall back to straight down.
			if(acc.magnitude < 0.1)
				acc = new Vector3(0,-1,0);
			Physics.gravity = acc*9.81f;
		}else{
			Physics.gravity = new Vector3(0,-9.81f,0);
		}
		
		
		if (Input.touchCount == 1 && !dontDOit) {
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			// Pickup only hits colliders on layer 2 within 10 units, and only this die's own
			// collider starts its drag.
			if(Physics.Raycast(ray, out hit, 10, 1 << 2))
				if(hit.collider.gameObject == gameObject){
					dragObject = true;
					dontDOit = true;
				}
			
			
		}
		
		if(dragObject) {
			RaycastHit hit = new RaycastHit();
			// While held, gravity is off and the die eases toward a point 0.5 above where the
			// touch ray hits, at a rate of deltaTime * 10.
			Ray ray = cam.ScreenPointToRay(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, cam.nearClipPlane));
			if(Physics.Raycast(ray, out hit)) {
				GetComponent<Rigidbody>().useGravity = false;
				transform.position = Vector3.Lerp(transform.position, hit.point + new Vector3(0, 0.5f, 0), Time.deltaTime*10);
				lastTouchPoint = hit.point;
				
			}
		}
	}
}
