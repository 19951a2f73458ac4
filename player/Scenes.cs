// The game's scenes, built in code as the editor would save them. Art is a blank placeholder:
// plain cube and quad meshes, one-colour textures with names, silent clips.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
	/// <summary>
	/// Scenes 1 to 5 share the World builder, which reads Host.sceneIndex to pick the table texture
	/// and, for scene 5, the camera.
	/// </summary>
	public static void Register()
	{
		Host.Scene(0, "loader", Loader);
		for (int i = 1; i <= 4; i++) Host.Scene(i, "world" + i, World);
		Host.Scene(5, "main", World);
		Host.Scene(6, "editor", Editor.Build);
	}

	/// <summary>
	/// A numeric string is taken as an index and anything else as a scene name: "3" loads world3
	/// and "editor" loads scene 6.
	/// </summary>
	public static void Load(string scene) => Host.Load(int.TryParse(scene, out int i) ? i : (object)scene);

	static void Loader()
	{
		Obj("Loader").AddComponent<Loader>();
		Obj("Global").AddComponent<Global>();
	}

	/// <summary>
	/// The parent is set first and localPosition second, so position is relative to the parent, or
	/// to the world when parent is null. The types argument adds components such as RectTransform
	/// at creation.
	/// </summary>
	internal static GameObject Obj(string name, Transform parent = null, Vector3 position = default, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		g.transform.SetParentLocal(parent);
		g.transform.localPosition = position;
		return g;
	}

	/// <summary>
	/// Built once when the class is first used and shared by every scene and model. Quad is 1 by 1
	/// and upright in the XY plane; Floor is 10 by 10 and lies in XZ.
	/// </summary>
	internal static readonly Mesh Cube = Box(), Quad = Flat(1, false), Floor = Flat(10, true);

	/// <summary>
	/// A unit cube made from six copies of the quad. Each copy is pushed back half a unit along -z
	/// and then turned by one of six rotations, four around y and two around x, so each becomes a
	/// face 0.5 from the centre.
	/// </summary>
	static Mesh Box()
	{
		Mesh m = Flat(1, false);
		List<Vector3> v = new List<Vector3>();
		List<int> t = new List<int>();
		foreach (Quaternion r in new[] { Quaternion.identity, Quaternion.Euler(0, 90, 0), Quaternion.Euler(0, 180, 0), Quaternion.Euler(0, 270, 0), Quaternion.Euler(90, 0, 0), Quaternion.Euler(-90, 0, 0) })
		{
			// Indices are shifted by the vertex count before this face's vertices are added. So
			// the third face, with v.Count = 8, uses vertices 8 to 11; swapping the two lines
			// would point every face at the next face's vertices.
			t.AddRange(m.triangles.Select(i => i + v.Count));
			v.AddRange(m.vertices.Select(p => r * (p + new Vector3(0, 0, -0.5f))));
		}
		// The quad's four UVs are repeated for all six faces, so each face shows the whole
		// texture.
		return new Mesh { vertices = v.ToArray(), triangles = t.ToArray(), uv = Enumerable.Repeat(m.uv, 6).SelectMany(u => u).ToArray() };
	}

	static Mesh Flat(float size, bool lying)
	{
		Vector2[] uv = { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
		// Corners come from the UVs, centred on the origin: with size 10 and lying, (u, v) = (1,
		// 0) becomes (5, 0, -5).
		Vector3[] v = uv.Select(u => new Vector3((u.x - 0.5f) * size, lying ? 0 : (u.y - 0.5f) * size, lying ? (u.y - 0.5f) * size : 0)).ToArray();
		// With Unity's clockwise front faces, this winding makes the upright quad face -z and the
		// lying one face +y.
		return new Mesh { vertices = v, triangles = new[] { 0, 2, 1, 0, 3, 2 }, uv = uv };
	}

	internal static Texture2D Tex(string name, Color c, int size = 4)
	{
		// The name shows up in the show command's texture= output.
		Texture2D t = new Texture2D(size, size) { name = name };
		for (int y = 0; y < size; y++)
			for (int x = 0; x < size; x++) t.SetPixel(x, y, c);
		return t;
	}

	static readonly Shader Standard = new Shader("Standard");

	/// <summary>A mesh with its own material showing the named texture.</summary>
	internal static GameObject Model(string name, Transform parent, Vector3 position, Vector3 scale, Mesh mesh, string texture, int layer = 0)
	{
		GameObject g = Obj(name, parent, position);
		g.transform.localScale = scale;
		g.layer = layer;
		g.AddComponent<MeshFilter>().mesh = mesh;
		// Each model gets its own material and its own gray texture, named after the texture
		// argument.
		g.AddComponent<MeshRenderer>().material = new Material(Standard) { mainTexture = Tex(texture, Color.gray) };
		return g;
	}

	static BoxCollider Box(GameObject g, Vector3 size, Vector3 center = default)
	{
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = size;
		b.center = center;
		return b;
	}

	internal static T Ui<T>(string name, Transform parent, Vector2 at) where T : Component
	{
		GameObject g = Obj(name, parent, at, typeof(RectTransform));
		// Only buttons get a Text child carrying their name as the label, which Program's Named
		// matches for click.
		if (typeof(T) == typeof(Button)) Obj("Text", g.transform, default, typeof(RectTransform)).AddComponent<Text>().text = name;
		return g.AddComponent<T>();
	}

	internal static Button Button(string name, Transform parent, Vector2 at, Action click)
	{
		Button b = Ui<Button>(name, parent, at);
		b.onClick.AddListener(() => click());
		return b;
	}

	/// <summary>
	/// A world: the table and its camera, flowers, the dice dialog with the uGUI menu, the old 3D
	/// menus under their own camera, and the banner.
	/// </summary>
	static void World()
	{
		// Host.Load sets sceneIndex before calling the builder, so here it is 1 to 5.
		int world = Host.sceneIndex;
		// The table sits 100 units along z; the camera points, the respawn point and the flowers
		// are placed relative to it.
		Vector3 table = new Vector3(0, 0, 100);

		GameObject camera = Obj("Main Camera");
		camera.tag = "MainCamera";
		Camera cam = camera.AddComponent<Camera>();
		camera.AddComponent<ScreenSpaceAmbientOcclusion>();
		camera.AddComponent<Bloom>();
		camera.AddComponent<VignetteAndChromaticAberration>();
		frustumCollision walls = camera.AddComponent<frustumCollision>();
		// Each wall is a box collider under the camera. It is 100 deep starting at the camera
		// (centre z = 50), 1 thick along outward and 100 wide otherwise, and shifted half a unit
		// outward. Vector3.up gives size (100, 1, 100) and centre (0, 0.5, 50).
		Transform Wall(string name, Vector3 outward)
		{
			GameObject w = Obj(name, camera.transform);
			Box(w, new Vector3(outward.x != 0 ? 1 : 100, outward.y != 0 ? 1 : 100, 100), outward * 0.5f + new Vector3(0, 0, 50));
			return w.transform;
		}
		walls.col1 = Wall("col1", Vector3.up);
		walls.col2 = Wall("col2", -Vector3.up);
		walls.col3 = Wall("col3", new Vector3(1, 0, 0));
		walls.col4 = Wall("col4", new Vector3(-1, 0, 0));

		// The table texture name carries the world number, such as "table3".
		GameObject floor = Model("Table", null, table, Vector3.one, Floor, "table" + world);
		// The collider is 0.2 thick and centred 0.1 below the floor, so its top lies level with
		// the floor plane.
		Box(floor, new Vector3(10, 0.2f, 10), new Vector3(0, -0.1f, 0));
		floor.AddComponent<resizetoScreen>();
		floor.AddComponent<AnimatedUVs>().uvAnimationRate = new Vector2(0.01f, 0);
		// Scene 5 gets GameCamera, pitched 60 degrees and 5 units back from the table, which
		// places it at about (0, 4.33, 97.5).
		if (world == 5)
		{
			camera.transform.rotation = Quaternion.Euler(60, 0, 0);
			camera.transform.position = table + camera.transform.rotation * new Vector3(0, 0, -5);
			camera.AddComponent<GameCamera>().target = floor.transform;
		}
		else
		{
			// Other worlds start the camera halfway between two points, at (0, 4.5, 98.25) with a
			// 67 degree pitch, and cameraRotateAndZoom gets both points.
			Transform a = Obj("CameraPointA", null, table + new Vector3(0, 4, -3)).transform, b = Obj("CameraPointB", null, table + new Vector3(0, 5, -0.5f)).transform;
			a.localRotation = Quaternion.Euler(50, 0, 0);
			b.localRotation = Quaternion.Euler(84, 0, 0);
			camera.transform.position = Vector3.Lerp(a.position, b.position, 0.5f);
			camera.transform.rotation = Quaternion.Slerp(a.rotation, b.rotation, 0.5f);
			cameraRotateAndZoom mover = camera.AddComponent<cameraRotateAndZoom>();
			mover.cam = cam;
			mover.cameraPointA = a;
			mover.cameraPointB = b;
		}
		// Tagged Respawn, 2 units above the table centre.
		Obj("Respawn", null, table + new Vector3(0, 2, 0)).tag = "Respawn";
		GameObject light = Obj("Directional Light");
		light.transform.rotation = Quaternion.Euler(50, -30, 0);
		light.AddComponent<acctest>();
		Flowers(table + new Vector3(-3, 0, 1.5f));

		GameObject dialog = Obj("DiceDialog", null, new Vector3(10, 0, 0));
		dialog.tag = "dicedialog";
		dialog.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };
		optionsHandler options = dialog.AddComponent<optionsHandler>();
		menuHandler menu = dialog.AddComponent<menuHandler>();
		DiceFactory factory = Obj("DiceFactory", dialog.transform).AddComponent<DiceFactory>();
		// Seven full and seven low templates share the die indices, with textures such as "die 0"
		// and "die 0 low".
		factory.dice = Enumerable.Range(0, 7).Select(i => Die("Dice " + i, "die " + i)).ToList();
		factory.dicelow = Enumerable.Range(0, 7).Select(i => Die("DiceLow " + i, "die " + i + " low")).ToList();
		factory.createFX = Fx("createFX");
		factory.removeFX = Fx("removeFX");

		Transform canvas = Obj("Canvas", null, default, typeof(RectTransform)).transform;
		menu.openButton = Button("OpenMenu", canvas, new Vector2(-350, 200), menu.OpenMenu).gameObject;
		menu.menu = Obj("Menu", canvas, default, typeof(RectTransform));
		menu.menu.AddComponent<UIWindowBase>();
		Transform window = menu.menu.transform;
		Button("CloseMenu", window, new Vector2(200, 200), menu.CloseMenu);
		string[] tabs = { "Dice", "Worlds", "Options" };
		// Panels follow the tab order, so OpenOption(0) is Dice, 1 is Worlds and 2 is Options.
		menu.panels = tabs.Select(n => Obj(n + "Panel", window, default, typeof(RectTransform))).ToList();
		// Copying i into p gives each lambda its own index; capturing i itself would leave every
		// tab calling OpenOption(3) once the loop ends.
		for (int i = 0; i < 3; i++) { int p = i; Button(tabs[i], window, new Vector2(-200 + 150 * i, 160), () => menu.OpenOption(p)); }

		Transform dice = menu.panels[0].transform;
		factory.diceStatus = Enumerable.Range(0, 7).Select(i => Ui<Text>("Status " + i, dice, new Vector2(150, 100 - 40 * i))).ToList();
		// Only dice 0 to 5 get the plain add, remove and single buttons; die 6 gets its own row.
		for (int i = 0; i < 6; i++)
		{
			int k = i;
			Button("Add " + i, dice, new Vector2(-150, 100 - 40 * i), () => factory.addDice(k));
			Button("Remove " + i, dice, new Vector2(-50, 100 - 40 * i), () => factory.removeDice(k));
			Button("Single " + i, dice, new Vector2(50, 100 - 40 * i), () => factory.singleDice(k));
		}
		// Die 6 is the full edition's: its add and remove hide in the free layout, and buy opens the store.
		menu.SexAddButton = Button("SexAddButton", dice, new Vector2(-150, -140), () => factory.addDice(6)).gameObject;
		menu.SexRemoveButton = Button("SexRemoveButton", dice, new Vector2(-50, -140), () => factory.removeDice(6)).gameObject;
		menu.SexBuyButton = Button("SexBuyButton", dice, new Vector2(-100, -140), options.openStore).gameObject;
		menu.SexImage = Ui<Image>("SexImage", dice, new Vector2(50, -140));
		// The image gets its own Button, so tapping it calls singleDice(6).
		menu.SexImage.gameObject.AddComponent<Button>().onClick.AddListener(() => factory.singleDice(6));
		menu.sexFreeImage = new Sprite { name = "free die 6" };

		for (int i = 1; i <= 5; i++)
		{
			int w = i;
			// World 2 opens the store instead of switching, as the old menu flags only world 2 as
			// full version. The others call setWorld with their number, at y = 90 down to -110.
			Button("World " + i, menu.panels[1].transform, new Vector2(0, 140 - 50 * i), i == 2 ? options.openStore : () => menu.setWorld(w));
		}

		Transform opts = menu.panels[2].transform;
		options.volumeSlider = Ui<Slider>("Volume", opts, new Vector2(0, 100));
		// Each slider and toggle passes its new value to its handler through these listeners.
		options.volumeSlider.onValueChanged.AddListener(options.setVolume);
		options.volumeText = Ui<Text>("VolumeText", opts, new Vector2(0, 130));
		options.aoToggle = Ui<Toggle>("AO", opts, new Vector2(-150, 50));
		options.aoToggle.onValueChanged.AddListener(options.setAmbientOcclusion);
		options.bToggle = Ui<Toggle>("Bloom", opts, new Vector2(-50, 50));
		options.bToggle.onValueChanged.AddListener(options.setBloom);
		options.vToggle = Ui<Toggle>("Vignette", opts, new Vector2(50, 50));
		options.vToggle.onValueChanged.AddListener(options.setVignette);
		options.gToggle = Ui<Toggle>("Gravity", opts, new Vector2(150, 50));
		options.gToggle.onValueChanged.AddListener(options.setRealGravity);
		// Quality buttons 0 to 3 sit at x = -150 to 150, and each lambda keeps its own copy q.
		for (int i = 0; i < 4; i++) { int q = i; Button("Quality " + i, opts, new Vector2(-150 + 100 * i, 0), () => options.setQuality(q)); }
		Button("Rate", opts, new Vector2(-100, -50), menu.rateThisGame);
		menu.buyButton = Button("Buy", opts, new Vector2(0, -50), menu.buyThisGame).gameObject;
		Button("Store", opts, new Vector2(100, -50), options.openStore);

		OldMenus();
		GameObject ads = Obj("ADS");
		ads.tag = "ADS";
		ads.AddComponent<ADS>().adUnitId = "banner-unit-placeholder";
	}

	static GameObject Die(string name, string texture)
	{
		// Die templates are 0.4 across on layer 2, and their unit box collider scales with them.
		// Being templates, they stay out of the live scene.
		GameObject d = Host.Prefab(Model(name, null, default, Vector3.one * 0.4f, Cube, texture, 2));
		d.tag = "Dice";
		Box(d, Vector3.one);
		d.AddComponent<Rigidbody>();
		d.AddComponent<DiceDrag>();
		d.AddComponent<AudioSource>();
		DiceSound sound = d.AddComponent<DiceSound>();
		sound.hit1 = new AudioClip { name = "hit1" };
		sound.hit2 = new AudioClip { name = "hit2" };
		sound.hit3 = new AudioClip { name = "hit3" };
		d.AddComponent<donotsleep>();
		return d;
	}

	/// <summary>
	/// An empty template whose destroyInTime gets the given delay, 0.5 unless stated; burst passes
	/// 1.
	/// </summary>
	static GameObject Fx(string name, float delay = 0.5f)
	{
		GameObject fx = Host.Prefab(Obj(name));
		fx.AddComponent<destroyInTime>().delay = delay;
		return fx;
	}

	/// <summary>Stems alternate between two templates, since a template that named itself would be copied live.</summary>
	static void Flowers(Vector3 at)
	{
		GameObject generator = Obj("FlowerGenerator", null, at);
		// Turning -90 degrees about x points the generator's local z up; it is then scaled to
		// 0.05.
		generator.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		generator.transform.localScale = Vector3.one * 0.05f;
		GameObject petal = Host.Prefab(Obj("petal"));
		petal.AddComponent<rosepetal>();
		// The petal's visible quad is a child, so it is covered by the petal template's mark.
		Model("petalmesh", petal.transform, default, Vector3.one, Quad, "petal");
		GameObject rose = Host.Prefab(Model("rose", null, default, Vector3.one, Cube, "rose"));
		roseScript script = rose.AddComponent<roseScript>();
		script.petal = petal;
		script.death = Fx("burst", 1);
		GameObject leaf = Host.Prefab(Model("leaf", null, default, new Vector3(1, 0.1f, 1), Quad, "leaf"));
		stemscript[] stems = new stemscript[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject s = Model("stem", null, default, Vector3.one, Cube, "stem");
			// Only stems 0 and 1 are marked. Stem 2 goes under flowerroot below, and since IsLive
			// checks the root, that template mark keeps stem 2 out too.
			if (i < 2) Host.Prefab(s);
			stems[i] = s.AddComponent<stemscript>();
			stems[i].leaf = leaf;
			stems[i].flower = rose;
			stems[i].direction = new Vector2(5, 0);
		}
		// Stem 2 travels inside each flowerroot copy and points at template stem 0. Stems 0 and 1
		// point at each other, so every stem reference stays on a template.
		stems[0].stem = stems[1].gameObject;
		stems[1].stem = stems[2].stem = stems[0].gameObject;
		GameObject root = Host.Prefab(Obj("flowerroot"));
		// Each flowerroot gets destroyInTime with a 20 second delay.
		root.AddComponent<destroyInTime>().delay = 20;
		stems[2].transform.SetParentLocal(root.transform);
		generator.AddComponent<flowergenerator>().flowerroot = root;
	}

	/// <summary>The level strip, the dice list and the settings panel, on layer 5 under an orthographic camera.</summary>
	static void OldMenus()
	{
		// An orthographic size of 0.5 makes the view one unit tall, from y -0.5 to 0.5, looking
		// along +z from z = -10.
		GameObject guiCam = Obj("GUI Camera", null, new Vector3(0, 0, -10));
		guiCam.tag = "GUICAM";
		Camera cam = guiCam.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 0.5f;
		// The background sits 5 units past the origin, and scaleToCamAspect gets the GUI camera.
		Model("Background", null, new Vector3(0, 0, 5), Vector3.one, Quad, "background").AddComponent<scaleToCamAspect>().cam = cam;

		// The background sits at y 1 and the tab at local y -0.55, so the tab lands at y 0.45,
		// just inside the top of the view. The label is a collider-only child on layer 5 with no
		// mesh.
		GameObject Tab(string name, float x)
		{
			GameObject bg = Obj(name + "BG", null, new Vector3(0, 1, 0));
			GameObject tab = Model(name + "Tab", bg.transform, new Vector3(x, -0.55f, 0), new Vector3(0.3f, 0.1f, 1), Quad, name + " tab", 5);
			Box(Obj(name + "Label", tab.transform, default), new Vector3(1, 1, 0.1f)).gameObject.layer = 5;
			return bg;
		}
		// Item templates are quads on layer 5 with a thin collider; width, height and initZ go
		// into their GUIElement.
		GameObject Item(string name, float width, float height, float z)
		{
			GameObject g = Host.Prefab(Model(name, null, default, Vector3.one, Quad, name, 5));
			Box(g, new Vector3(1, 1, 0.1f));
			GUIElement e = g.AddComponent<GUIElement>();
			e.width = width;
			e.height = height;
			e.initZ = z;
			return g;
		}

		LevelSelect levels = Obj("LevelSelect").AddComponent<LevelSelect>();
		levels.bg = Tab("Level", -0.4f);
		// The first child of the tab background is the tab quad made in Tab.
		levels.bg2 = levels.bg.transform.GetChild(0).gameObject;
		levels.selector = Item("level", 0.25f, 0.4f, 0.9f);
		levels.selector.AddComponent<LevelIDHolder>().textmesh = Obj("name", levels.selector.transform, new Vector3(0, -0.4f, -0.1f)).AddComponent<TextMesh>();
		levels.qselector = Item("quality", 0.06f, 0.1f, 1);
		levels.names = Enumerable.Range(1, 5).Select(i => "World " + i).ToList();
		levels.textures = Enumerable.Range(1, 5).Select(i => (Texture)Tex("world " + i, Color.white)).ToList();
		levels.buytextures = Enumerable.Range(1, 5).Select(i => (Texture)Tex("buy world " + i, Color.white)).ToList();
		// The level lists run in parallel by index, five entries each. They hold names, pictures,
		// buy pictures, full-version flags (true only for world 2) and ids 1 to 5.
		levels.fullVersion = Enumerable.Range(1, 5).Select(i => i == 2).ToList();
		levels.levelID = Enumerable.Range(1, 5).ToList();
		levels.quality = Enumerable.Range(0, 4).Select(i => (Texture)Tex("quality " + i, Color.white)).ToList();
		levels.qualityID = Enumerable.Range(0, 4).ToList();

		DiceSelect dice = Obj("DiceSelect").AddComponent<DiceSelect>();
		dice.bg = Tab("Dice", 0.4f);
		dice.bg2 = dice.bg.transform.GetChild(0).gameObject;
		dice.selector = Item("die", 0.25f, 0.4f, 0.9f);
		DiceGUIClickHandler click = dice.selector.AddComponent<DiceGUIClickHandler>();
		click.bla = Model("countbg", dice.selector.transform, new Vector3(0, 0.35f, -0.1f), new Vector3(0.3f, 0.2f, 1), Quad, "count");
		click.text = Obj("count", click.bla.transform, default).AddComponent<TextMesh>();
		// The plus and min quads sit at x = 0.35 and -0.35 on the selector's lower edge, each with
		// a collider.
		foreach ((string name, float x) in new[] { ("plus", 0.35f), ("min", -0.35f) })
			Box(Model(name, dice.selector.transform, new Vector3(x, -0.35f, -0.5f), new Vector3(0.3f, 0.3f, 1), Quad, name, 5), new Vector3(1, 1, 0.1f));
		dice.textures = Enumerable.Range(0, 7).Select(i => (Texture)Tex("die " + i, Color.white)).ToList();
		dice.buytextures = Enumerable.Range(0, 7).Select(i => (Texture)Tex("buy die " + i, Color.white)).ToList();
		// Seven dice, with only die 6 flagged full version, and ids 0 to 6.
		dice.fullVersion = Enumerable.Range(0, 7).Select(i => i == 6).ToList();
		dice.levelID = Enumerable.Range(0, 7).ToList();

		GameObject settings = Obj("SettingSelect");
		SettingSelect panel = settings.AddComponent<SettingSelect>();
		// The settings panel gets both tab backgrounds along with its own panel.
		panel.bg = levels.bg;
		panel.bg2 = dice.bg;
		panel.bg3 = Model("SettingsPanel", settings.transform, default, Vector3.one, Quad, "settings");
		GameObject close = Model("close", panel.bg3.transform, new Vector3(0.5f, 0.3f, -0.2f), Vector3.one * 0.15f, Quad, "close", 5);
		Box(close, new Vector3(1, 1, 0.1f));
		// The close quad's guiCloseButton gets the whole SettingSelect object as toClose.
		close.AddComponent<guiCloseButton>().toClose = settings;
		GameObject sound = Model("sound", panel.bg3.transform, new Vector3(-0.5f, 0.3f, -0.2f), Vector3.one * 0.15f, Quad, "sound", 5);
		Box(sound, new Vector3(1, 1, 0.1f));
		guiSoundButton soundButton = sound.AddComponent<guiSoundButton>();
		soundButton.soundOnTexture = Tex("sound on", Color.white);
		soundButton.soundOffTexture = Tex("sound off", Color.white);
	}
}
