/*
 * Drives the dice editor screen: buttons call these public methods, which switch the painting
 * tool, brush size and dice shape on the PaintTexture and EditCamera, open and close the main,
 * save and load panels, and move designs between disk and the painter through DiceFileIO. The
 * chosen tool, size and dice button is tinted yellow and the others white. Every frame the two
 * swatch images copy the picker's colours, so they follow a colour change from any source.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DiceEditorUI : MonoBehaviour
{

	public EditCamera cam;

	public PaintTexture paint;

	public colorPicker picker;

	public Image c1;
	public Image c2;

	public Button move;
	public Button Brush;
	public Button Remove;

	public GameObject sizeHolder;
	public List<Button> size;

	public GameObject diceHolder;
	public List<Button> dice;

	public GameObject mainMenu;
	public GameObject saveMenu;

	public GameObject loadMenu;
	public GameObject loadContentList;
	public GameObject loadMenuButton;

	public InputField diceName;

	// Use this for initialization
	void Start ()
	{
		// Starts in move mode, so the first click turns the view instead of painting.
		SetMoveCursor ();
	}

	public void OpenMenu ()
	{
		// Acts as a toggle; opening also drops back to move mode, so PaintTexture stops painting
		// while the menu is up.
		if (mainMenu.activeSelf) {
			CloseMenu ();
		} else {
			mainMenu.SetActive (true);
			SetMoveCursor ();
		}
	}

	public void CloseMenu ()
	{
		mainMenu.SetActive (false);
	}

	public void OpenSaveMenu ()
	{
		saveMenu.SetActive (true);
		mainMenu.SetActive (false);
	}

	public void CloseSaveMenu ()
	{
		saveMenu.SetActive (false);
	}

	public void CloseLoadMenu ()
	{
		loadMenu.SetActive (false);
	}

	public void Load ()
	{
		mainMenu.SetActive (false);
		loadMenu.SetActive (true);

		// Buttons from an earlier opening are cleared so the list is rebuilt, not appended to.
		foreach (Transform child in loadContentList.transform) {
			Destroy (child.gameObject);
		}

		List<System.IO.FileInfo> diceList = DiceFileIO.getList ();
		int i = 0;
		foreach (System.IO.FileInfo info in diceList) { 
			GameObject thisButton = Instantiate (loadMenuButton);
			Text label = thisButton.GetComponentInChildren<Text> ();
			RectTransform rect = (RectTransform)thisButton.transform;
			Button button = thisButton.GetComponent <Button> ();

			rect.parent = loadContentList.transform;
			// Buttons stack 120 units apart and the content height grows to match; three files sit
			// at y 0, -120 and -240 in a list 360 high.
			rect.anchoredPosition = new Vector2 (0, -i * 120);
			rect.localScale = Vector3.one;

			// The label is the part between the first underscore and the next dot, so each file
			// name must contain an underscore; "x_red.dat" is labelled "red".
			label.text = info.Name.Split ('_') [1].Split ('.') [0];
			string local = info.Name;

			button.onClick.AddListener (() => LoadFile (local));

			i++;
		}
		loadContentList.transform.GetComponent <RectTransform> ().sizeDelta = new Vector2 (0, i * 120);
	}

	public void LoadFile (string name)
	{
		mainMenu.SetActive (false);
		loadMenu.SetActive (false);

		LoadFromData (DiceFileIO.load (name));
	}

	public void LoadFromData (DiceData data)
	{
		// SetDice must come first because PaintTexture.setDice replaces the canvas with a new one;
		// run after setHMap, it would discard the loaded heights.
		SetDice (data.type);
		paint.setColor1 (data.exter);
		paint.setColor2 (data.inter);
		paint.setHMap (data.hMap);
		
	}

	public void Save ()
	{
		mainMenu.SetActive (false);
		saveMenu.SetActive (false);
		paint.save (diceName.text);
	}

	public void Play ()
	{
		
		Application.LoadLevel ("main");
	}

	// Update is called once per frame
	void Update ()
	{
		c1.color = picker.color1;
		c2.color = picker.color2;
	}

	public void ToggleSize ()
	{
		sizeHolder.SetActive (!sizeHolder.activeSelf);
	}

	public void ToggleDice ()
	{
		diceHolder.SetActive (!diceHolder.activeSelf);
	}

	public void SetDice (int id)
	{
		for (int i = 0; i < dice.Count; i++) {
			ColorBlock c = dice [i].colors;
			c.normalColor = Color.white;
			dice [i].colors = c;
		}
		// id must be a valid index both into dice and into PaintTexture's mesh list.
		ColorBlock chosen = dice [id].colors;
		chosen.normalColor = Color.yellow;
		dice [id].colors = chosen;
		paint.setDice (id);
	}

	public void SetSize (int id)
	{
		// An id of 0 gives 10, 1 gives 25, 2 gives 50 and any other id gives 10, but id must still
		// index the size buttons.
		paint.size = 10;
		if (id == 1) {
			paint.size = 25;
		}
		if (id == 2) {
			paint.size = 50;
		}

		for (int i = 0; i < size.Count; i++) {
			ColorBlock c = size [i].colors;
			c.normalColor = Color.white;
			size [i].colors = c;
		}
		ColorBlock chosen = size [id].colors;
		chosen.normalColor = Color.yellow;
		size [id].colors = chosen;
		
	}

	public void SetMoveCursor ()
	{
		cam.moveMode = true;
		paint.moveMode = true;
		ColorBlock a = move.colors;
		a.normalColor = Color.yellow;
		move.colors = a;
		a = Brush.colors;
		a.normalColor = Color.white;
		Brush.colors = a;
		a = Remove.colors;
		a.normalColor = Color.white;
		Remove.colors = a;
	}

	public void SetBrush ()
	{
		cam.moveMode = false;
		paint.moveMode = false;
		paint.doAdd = true;
		ColorBlock c = move.colors;
		c.normalColor = Color.white;
		move.colors = c;
		c = Brush.colors;
		c.normalColor = Color.yellow;
		Brush.colors = c;
		c = Remove.colors;
		c.normalColor = Color.white;
		Remove.colors = c;
	}

	public void SetRemove ()
	{
		cam.moveMode = false;
		paint.moveMode = false;
		paint.doAdd = false;
		ColorBlock c = move.colors;
		c.normalColor = Color.white;
		move.colors = c;
		c = Brush.colors;
		c.normalColor = Color.white;
		Brush.colors = c;
		c = Remove.colors;
		c.normalColor = Color.yellow;
		Remove.colors = c;
	}

	/// <summary>
	/// Move mode keeps clicks on the picker from being taken as brush strokes.
	/// </summary>
	public void SetColor1 ()
	{
		picker.pick (1);
		SetMoveCursor ();
	}

	public void SetColor2 ()
	{
		picker.pick (2);
		SetMoveCursor ();
	}

	public void clearAll ()
	{
		paint.clearAll ();
	}
}
