/*
 * Paints a 1024 by 1024 greyscale height canvas onto the dice mesh under the mouse and keeps a
 * normal map built from that canvas on the material. Holding the button outside move mode casts a
 * grid of rays around the pointer, weights each hit by the brush texture and the current pixel,
 * and writes all results once the rays are cast; releasing rebuilds the normal map. setDice,
 * clearAll and setHMap each replace the canvas and normal map, and save stores the canvas, both
 * colours and the dice id through DiceFileIO.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaintTexture:MonoBehaviour
{

	public Texture2D brush;

	public Shader dice;
	public Shader diceDrawing;

	private Texture2D canvas;
	private float[,] buffer;
	private Material material;

	public colorPicker picker;

	public bool moveMode = false;

	public bool doAdd = true;

	public byte diceID=0;

	public int size = 20;

	public float stepSize = 0.01f;

	public List<Mesh> diceMesh;

	void Start ()
	{
		MeshRenderer renderer = this.GetComponent<MeshRenderer> ();
		material = renderer.material;
		canvas = new Texture2D (1024, 1024, TextureFormat.RGB24, false);

		renderer.material.mainTexture = canvas;
		material.SetTexture ("_BumpMap", NormalMap (canvas, 0.5f));
		material.shader = dice;

		setDice (1);
	}

	public void setDice (int id)
	{
		diceID = (byte)id;
		MeshFilter filter = this.GetComponent<MeshFilter> ();
		// The collider gets the same mesh, so brush rays hit the visible shape and return its
		// texture coordinates.
		filter.mesh = diceMesh [id];
		MeshCollider coll = this.GetComponent<MeshCollider> ();
		coll.sharedMesh = diceMesh [id];

		Destroy (canvas);
		canvas = new Texture2D (1024, 1024, TextureFormat.RGB24, false);
		material.mainTexture = canvas;
		canvas.Apply ();
		Destroy (material.GetTexture ("_BumpMap"));
		material.SetTexture ("_BumpMap", NormalMap (canvas, 0.5f));
	}

	public void setColor1 (Color c)
	{
		material.SetColor ("_Color", c);
		picker.color1 = c;
	}

	public void setColor2 (Color c)
	{
		material.SetColor ("_Color2", c);
		picker.color2 = c;
	}

	public Color getColor1 ()
	{
		return material.GetColor ("_Color");
	}

	public Color getColor2 ()
	{
		return material.GetColor ("_Color2");
	}

	public void clearAll ()
	{
		Destroy (canvas);
		canvas = new Texture2D (1024, 1024, TextureFormat.RGB24, false);
		material.mainTexture = canvas;
		Destroy (material.GetTexture ("_BumpMap"));
		material.SetTexture ("_BumpMap", NormalMap (canvas, 0.5f));
	}

	void Update ()
	{
		// The picker is the source of the colours, so its changes reach the material every frame.
		setColor1 (picker.color1);
		setColor2 (picker.color2);

		// Rebuilt every frame; a zero entry means the pixel is left unchanged.
		buffer = new float[1024, 1024];

		RaycastHit hit;


		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray, out hit)) {

			if (Input.GetMouseButtonDown (0) && !moveMode) {
				material.shader = diceDrawing;
			}
			if (Input.GetMouseButton (0) && !moveMode) {

				// A square of rays 2·size per side: a size of 10 casts 400 rays, spaced stepSize
				// apart in the camera's plane.
				for (int i = -size; i < size; i++) {
					for (int j = -size; j < size; j++) {

						Ray brushRay = ray;
						Vector3 shift = new Vector3 (i * stepSize, j * stepSize, 0);
						brushRay.origin = brushRay.origin + Camera.main.transform.rotation * shift;
						// The brush is sampled across 512 by 512 pixels; with a size of 10, i =
						// -10 reads column 0 and i = 9 reads column 486.
						float brushp = brush.GetPixel ((int)((i + size) / (size * 2f) * 512), (int)((j + size) / (size * 2f) * 512)).grayscale;
				
						if (Physics.Raycast (brushRay, out hit)) {
							Vector2 hitpos = hit.textureCoord;
							hitpos.x *= canvas.width;
							hitpos.y *= canvas.height;
							Color hitp = canvas.GetPixel ((int)hitpos.x, (int)hitpos.y);

							if (doAdd) {
								// Adding weights the brush by the pixel's grey and removing by its
								// inverse: brush 1 on grey 0.6 gives 0.6 when adding and 0.4 when
								// removing.
								brushp *= hitp.grayscale;
							} else {
								brushp *= (1f - hitp.grayscale);
							}
					
					
							// A texture coordinate of 1 would give 1024, one past the last pixel.
							hitpos.x = Mathf.Clamp (hitpos.x, 0, 1023);
							hitpos.y = Mathf.Clamp (hitpos.y, 0, 1023);
							buffer [(int)hitpos.x, (int)hitpos.y] = 1f - brushp;
						}
					}
				}
		
				for (int i = 0; i < 1024; i++) {
					for (int j = 0; j < 1024; j++) {

						float value = buffer [i, j];
						if (value != 0) {
							if (doAdd) {
								// Undoes the 1 - x stored above, so adding writes the weighted
								// brush value and removing writes its complement.
								value = 1f - value;
							}
							canvas.SetPixel (i, j, new Color (value, value, value));
						}
					}
				}
				canvas.Apply ();
			}
		}

		if (Input.GetMouseButtonUp (0) && !moveMode && material.shader == diceDrawing) {

			// The normal map is rebuilt only when a stroke is released, since it walks every pixel
			// and would be too slow per frame; the release counts wherever the pointer is.
			Destroy (material.GetTexture ("_BumpMap"));
			material.SetTexture ("_BumpMap", NormalMap (canvas, 0.7f));
			material.shader = dice;
		}
	}

	private Texture2D NormalMap (Texture2D source, float strength)
	{
		Texture2D normalTexture;
		float xLeft;
		float xRight;
		float yUp;
		float yDown;
		float xDelta;
		float yDelta;


		normalTexture = new Texture2D (source.width, source.height, TextureFormat.ARGB32, true);

		for (int y = 0; y < normalTexture.height; y++) {
			for (int x = 0; x < normalTexture.width; x++) {
				xLeft = source.GetPixel (x - 1, y).grayscale * strength;
				xRight = source.GetPixel (x + 1, y).grayscale * strength;
				yUp = source.GetPixel (x, y - 1).grayscale * strength;
				yDown = source.GetPixel (x, y + 1).grayscale * strength;

				// Neighbour differences are mapped from -1..1 into 0..1, so a flat area gives 0.5;
				// left 0.5 and right 0 at strength 1 give 0.75.
				xDelta = ((xLeft - xRight) + 1) * 0.5f;
				yDelta = ((yUp - yDown) + 1) * 0.5f;
				normalTexture.SetPixel (x, y, new Color (xDelta, yDelta, 1.0f, yDelta));
			}
		}

		normalTexture.Apply ();
		return normalTexture;
	}

	public void setHMap (byte[,] hMap)
	{
		Destroy (canvas);
		canvas = new Texture2D (1024, 1024, TextureFormat.RGB24, false);
		for (int i = 0; i < canvas.height; i++) {
			for (int j = 0; j < canvas.width; j++) {
				// hMap is indexed [x, y] and must cover 1024 by 1024; each byte maps to a grey
				// from 0 to 1.
				float c = hMap [j, i] / 255f;
				canvas.SetPixel (j, i, new Color (c, c, c));
			}
		}
		canvas.Apply ();
		material.SetTexture ("_MainTex", canvas);
		Destroy (material.GetTexture ("_BumpMap"));
		material.SetTexture ("_BumpMap", NormalMap (canvas, 0.5f));
	}

	public void save (string name)
	{
		DiceData data = new DiceData (name, (Texture2D)material.GetTexture ("_MainTex"), getColor1 (), getColor2 (), diceID);
		DiceFileIO.save (data);

		DiceFileIO.getList ();
	}
}
