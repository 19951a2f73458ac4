using UnityEngine;

/// <summary>
/// Picks a colour by sampling the palette texture under the pointer while its own camera is
/// enabled.
/// </summary>
public class colorPicker : MonoBehaviour
{
	private Texture2D canvas;

	public Color color1;
	public Color color2;

	public Camera cam;
	private bool ready=false;
	private bool pressed=false;

	private int colorID=1;

	void Start ()
	{
		MeshRenderer renderer = this.GetComponent<MeshRenderer> ();
		canvas = (Texture2D)renderer.material.mainTexture;

		color1 = Color.blue;
		color2 = Color.black;

	}

	public void pick (int id)
	{
		colorID = id;
		cam.enabled = true;
		ready = true;
	}

	public void hide(){
		cam.enabled = false;
		ready = false;
		pressed = false;
	}
	void Update(){

		if (ready) {
			RaycastHit hit;

			Ray ray = cam.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit)) {
				// Sampling continues while the button is held, so dragging previews colours;
				// release, wherever the pointer is, closes the picker.
				if (Input.GetMouseButton (0) && hit.collider.gameObject == this.gameObject) {

					Vector2 hitpos = hit.textureCoord;
					hitpos.x *= canvas.width;
					hitpos.y *= canvas.height;

					if (colorID == 1) {
						color1 = canvas.GetPixel ((int)hitpos.x, (int)hitpos.y);
					}
					if (colorID == 2) {
						color2 = canvas.GetPixel ((int)hitpos.x, (int)hitpos.y);
					}
				}
			}
			// Only a press made while picking counts, not the one on the colour button.
			if(Input.GetMouseButtonDown(0)){
				pressed = true;
			}
			if(Input.GetMouseButtonUp(0) && pressed){
				hide();
			}
		}
	}
}
