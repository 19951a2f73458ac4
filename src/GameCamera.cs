using UnityEngine;

/// <summary>
/// Orbits the target. A two-finger drag turns the camera and a pinch zooms, then position and
/// rotation ease toward the new goal each frame.
/// </summary>
public class GameCamera : MonoBehaviour {
	public Transform target;
	public float distance = 5.0f;//target와 떨어진 거리. 
	private Rigidbody rigidbody;

	public float xSpeed = 120.0f;//x축 회전 속도.
	public float ySpeed = 120.0f;//Y축 회전 속도.

	public float zoomSpeed = 10.0f;//스크롤시 줌인 줌아웃 속도.

	public float yMinLimit = -20f;//y축 회전 제한
	public float yMaxLimit = 80f;//y축 회전 제한

	public float distanceMin = .5f;//카메라 거리제한
	public float distanceMax = 15f;//카메라 거리제한.

	private float x = 0.0f;//x축 회전값을 받는 변수.
	private float y = 0.0f;//y축 회전값을 받는 변수.

	float oldDistance=0f;
	// Use this for initialization
	void Start() {
		//시작시 처음에 바라보는 방향. 회전갑. 항상 Target을 향하게 한다.
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;

		rigidbody = GetComponent<Rigidbody>();

		// Make the rigid body not change rotation
		if (rigidbody != null)
			rigidbody.freezeRotation = true;
	}

	void LateUpdate() {

		if (target){
			
			if(Input.touchCount == 2){
				// Resetting the pinch baseline when either finger lands stops the first Moved
				// frame from making a zoom jump.
				if(Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began){
					oldDistance = Vector3.Distance(Input.GetTouch(0).position,Input.GetTouch(1).position);
				}
			}
			if(Input.touchCount == 2){
				if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved){
					Touch touchZero = Input.GetTouch(0);
					Touch touchOne = Input.GetTouch(1);

					x += (touchZero.deltaPosition.x+touchOne.deltaPosition.x) * xSpeed * Time.deltaTime;
					// The two negations cancel, so moving the fingers upward raises the pitch.
					y -= (touchZero.deltaPosition.y+touchOne.deltaPosition.y) * ySpeed* Time.deltaTime * (-1);
					float distance =  Vector3.Distance(touchZero.position,touchOne.position);
					// Spreading the fingers shrinks the distance. For example, 20 px wider with
					// zoomSpeed 10 at deltaTime 0.02 zooms in by 4 units.
					this.distance += (oldDistance - distance) * zoomSpeed * Time.deltaTime;
					oldDistance = distance;
					
				}
			}


			y = ClampAngle (y, yMinLimit, yMaxLimit);

			Quaternion rotation = Quaternion.Euler (y, x, 0);
			distance = Mathf.Clamp (distance, distanceMin, distanceMax);

			Vector3 position = rotation * new Vector3 (0.0f, 0.0f, -distance) + target.position;

			// Each frame closes a deltaTime fraction of the remaining gap, so the camera eases
			// toward the goal instead of snapping.
			transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime);
			transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime);
		}
	}

	/// <summary>
	/// Only one full turn is removed before clamping, so 370 becomes 10 and then is clamped to
	/// [min, max].
	/// </summary>
	public static float ClampAngle(float angle, float min, float max) {

		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}

}
