// The dice editor scene, built in code: the die to paint, its orbiting camera, the palette with
// its own camera, and the editor's buttons wired to DiceEditorUI.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

public static class Editor
{
	/// <summary>
	/// Builds the editor scene, index 6 in Scenes.Register. Every object that DiceEditorUI,
	/// PaintTexture, EditCamera and colorPicker need is handed to them through their fields, so the
	/// scene is complete when this returns and Host.Load wakes its root objects.
	/// </summary>
	public static void Build()
	{
		GameObject die = Model("Die", null, default, Vector3.one, Cube, "die");
		// The collider uses the same Cube mesh the die draws, so anything that hits it meets the
		// rendered faces.
		die.AddComponent<MeshCollider>().sharedMesh = Cube;
		PaintTexture paint = die.AddComponent<PaintTexture>();
		paint.brush = Tex("brush", Color.black, 512);
		paint.dice = new Shader("dice");
		paint.diceDrawing = new Shader("diceDrawing");
		// Seven references to the one shared Cube mesh, one for each of the seven die types that
		// the Die 0 to Die 6 buttons below select.
		paint.diceMesh = Enumerable.Repeat(Cube, 7).ToList();

		GameObject camera = Obj("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.rotation = Quaternion.Euler(20, 0, 0);
		// Placing the camera 3 units back along its own view direction makes it face the die at
		// the origin, at EditCamera's default orbit distance. Pitching (0, 0, -3) by 20 degrees
		// gives about (0, 1.03, -2.82). EditCamera reads these angles in Start, so the first frame
		// keeps this pose.
		camera.transform.position = camera.transform.rotation * new Vector3(0, 0, -3);
		EditCamera orbit = camera.AddComponent<EditCamera>();
		orbit.target = die.transform;

		// Far above the die, out of reach of the editor camera's rays, which never look that high.
		GameObject palette = Model("Palette", null, new Vector3(0, 500, 0), Vector3.one, Quad, "palette");
		// A 2 by 2 texture filled white, then three pixels turned red, green and blue; pixel (1,
		// 1) stays white.
		Texture2D colours = Tex("palette", Color.white, 2);
		colours.SetPixel(0, 0, new Color(1, 0, 0));
		colours.SetPixel(1, 0, new Color(0, 1, 0));
		colours.SetPixel(0, 1, new Color(0, 0, 1));
		palette.GetComponent<Renderer>().material.mainTexture = colours;
		palette.AddComponent<MeshCollider>().sharedMesh = Quad;
		colorPicker picker = palette.AddComponent<colorPicker>();
		// The palette camera sits 1.2 units in front of the palette quad at the same height and
		// looks along +z at it; it starts disabled.
		picker.cam = Obj("Palette Camera", null, new Vector3(0, 500, -1.2f)).AddComponent<Camera>();
		picker.cam.enabled = false;
		paint.picker = picker;

		DiceEditorUI ui = Obj("EditorUI").AddComponent<DiceEditorUI>();
		ui.cam = orbit;
		ui.paint = paint;
		ui.picker = picker;
		Transform canvas = Obj("Canvas", null, default, typeof(RectTransform)).transform;
		ui.c1 = Ui<Image>("c1", canvas, new Vector2(-350, -100));
		ui.c2 = Ui<Image>("c2", canvas, new Vector2(-350, -150));
		Button("Menu", canvas, new Vector2(-350, 200), ui.OpenMenu);
		ui.move = Button("Move", canvas, new Vector2(-350, 150), ui.SetMoveCursor);
		ui.Brush = Button("Brush", canvas, new Vector2(-350, 110), ui.SetBrush);
		ui.Remove = Button("Remove", canvas, new Vector2(-350, 70), ui.SetRemove);
		Button("Size", canvas, new Vector2(-350, 30), ui.ToggleSize);
		Button("Dice", canvas, new Vector2(-350, -10), ui.ToggleDice);
		Button("Color 1", canvas, new Vector2(-300, -100), ui.SetColor1);
		Button("Color 2", canvas, new Vector2(-300, -150), ui.SetColor2);
		ui.sizeHolder = Holder("Sizes", canvas);
		// Each lambda captures its own Select parameter i, so the three buttons call SetSize(0),
		// SetSize(1) and SetSize(2). They sit at x = -250, -190 and -130 on the Size button's row.
		ui.size = Enumerable.Range(0, 3).Select(i => Button("Size " + i, ui.sizeHolder.transform, new Vector2(-250 + 60 * i, 30), () => ui.SetSize(i))).ToList();
		ui.diceHolder = Holder("DiceTypes", canvas);
		// The same layout for the seven dice: x runs from -250 to 110 on the Dice button's row.
		ui.dice = Enumerable.Range(0, 7).Select(i => Button("Die " + i, ui.diceHolder.transform, new Vector2(-250 + 60 * i, -10), () => ui.SetDice(i))).ToList();

		ui.mainMenu = Holder("MainMenu", canvas);
		Button("OpenSave", ui.mainMenu.transform, new Vector2(0, 100), ui.OpenSaveMenu);
		Button("Load", ui.mainMenu.transform, new Vector2(0, 50), ui.Load);
		Button("Play", ui.mainMenu.transform, new Vector2(0, 0), ui.Play);
		Button("Clear", ui.mainMenu.transform, new Vector2(0, -50), ui.clearAll);
		ui.saveMenu = Holder("SaveMenu", canvas);
		ui.diceName = Ui<InputField>("Name", ui.saveMenu.transform, new Vector2(0, 50));
		Button("Save", ui.saveMenu.transform, new Vector2(0, 0), ui.Save);
		Button("CloseSave", ui.saveMenu.transform, new Vector2(0, -50), ui.CloseSaveMenu);
		ui.loadMenu = Holder("LoadMenu", canvas);
		ui.loadContentList = Obj("Content", ui.loadMenu.transform, default, typeof(RectTransform));
		Button("CloseLoad", ui.loadMenu.transform, new Vector2(0, -200), ui.CloseLoadMenu);
		// Built with no parent and marked as a template, so it stays off the canvas and out of the
		// live objects that frames and commands see.
		ui.loadMenuButton = Host.Prefab(Ui<Button>("LoadButton", null, default).gameObject);
	}

	/// <summary>
	/// Holders start inactive, so everything placed under them stays hidden with them until the
	/// holder is shown.
	/// </summary>
	static GameObject Holder(string name, Transform parent)
	{
		GameObject g = Obj(name, parent, default, typeof(RectTransform));
		g.SetActive(false);
		return g;
	}
}
