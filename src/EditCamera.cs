using UnityEngine;

/// <summary>
/// Orbits the die in the editor. While moveMode is on, dragging with the left mouse button turns
/// the view; while it is off the view stays, so the same drag paints.
/// </summary>
public class EditCamera : MonoBehaviour {
	public Transform target;
	public float distance = 3.0f;

	public float xSpeed = 0.5f;
	public float ySpeed = 0.5f;

	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;

	public bool moveMode = true;

	private float x = 0.0f;
	private float y = 0.0f;
	private Vector3 lastMouse;

	// Use this for initialization
	void Start() {
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
	}

	void LateUpdate() {
		if (target){
			// Only movement while the button stays held turns the view, so a click does not jump.
			if (moveMode && Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0)){
				x += (Input.mousePosition.x - lastMouse.x) * xSpeed;
				y -= (Input.mousePosition.y - lastMouse.y) * ySpeed;
			}
			lastMouse = Input.mousePosition;

			y = GameCamera.ClampAngle (y, yMinLimit, yMaxLimit);

			Quaternion rotation = Quaternion.Euler (y, x, 0);
			transform.rotation = rotation;
			transform.position = rotation * new Vector3 (0.0f, 0.0f, -distance) + target.position;
		}
	}
}
