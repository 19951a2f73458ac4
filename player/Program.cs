// The start: does the engine host's part. Loads a scene, then reads commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// "--data DIR" picks the save folder, which defaults to "data". The first other argument not
	/// starting with "--" names the scene by index or name, defaulting to "0". So "--data saves
	/// editor" keeps prefs in saves and opens scene 6. Commands then follow, one a line, until end
	/// of input or "quit".
	/// </summary>
	public static void Main(string[] args)
	{
		int data = Array.IndexOf(args, "--data");
		// Set before any scene loads, because the setter creates the folder and drops cached prefs
		// so they are read from here.
		Application.persistentDataPath = System.IO.Path.GetFullPath(data >= 0 ? args[data + 1] : "data");
		string scene = args.Where((a, i) => !a.StartsWith("--") && (data < 0 || i != data + 1)).FirstOrDefault() ?? "0";
		Scenes.Register();
		Scenes.Load(scene);
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
			Command(line);
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// "touch 10 20 30 40" gives (10, 20) and (30, 40). An odd trailing number is dropped, and a
	/// bare "touch" gives no fingers.
	/// </summary>
	static Vector2[] Points(string[] w) => Enumerable.Range(0, (w.Length - 1) / 2).Select(i => new Vector2(F(w[1 + 2 * i]), F(w[2 + 2 * i]))).ToArray();

	/// <summary>
	/// Returns the first live component of type T whose object name or child Text label equals
	/// name, else null. A null here makes the caller throw, and Command's catch reports that as no
	/// such control.
	/// </summary>
	static T Named<T>(string name) where T : Component =>
		Host.Live().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null && (c.name == name || c.GetComponentInChildren<Text>()?.text == name));

	/// <summary>Runs one typed command; see the README for the list.</summary>
	public static void Command(string line)
	{
		int hash = line.IndexOf('#');
		// Everything after '#' is a comment; empty entries are dropped, so runs of spaces count as
		// one.
		string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		string rest = w.Length > 1 ? string.Join(" ", w.Skip(1)) : "";
		try
		{
			switch (w[0])
			{
				case "run": for (int i = int.Parse(w[1]); i > 0; i--) Host.Step(); break;
				// Both set the whole finger list; on the next frame Input.Apply works out each
				// finger's phase.
				case "touch": case "move": Input.fingers = Points(w); break;
				case "release": Input.fingers = new Vector2[0]; break;
				case "mouse":
					Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0);
					// A fourth word of "down" holds the button, any other word releases it, and
					// leaving it off keeps the current state.
					if (w.Length > 3) Input.mouseHeld = w[3] == "down";
					break;
				case "key": Input.pendingKeys.Add(Enum.Parse<KeyCode>(w[1], true)); break;
				case "tilt": Input.acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3])); break;
				case "click": Named<Button>(rest).onClick.Invoke(); break;
				// The last word is the value, and the words between the command and the value name
				// the slider.
				case "slide": Named<Slider>(string.Join(" ", w.Skip(1).SkipLast(1))).value = F(w.Last()); break;
				case "toggle": Toggle t = Named<Toggle>(rest); t.isOn = !t.isOn; break;
				case "type": Named<InputField>(w[1]).text = string.Join(" ", w.Skip(2)); break;
				case "drag":
					// The last two words are the delta, and the words before them name the object.
					// Each drag handler on the object gets one event carrying only that delta.
					GameObject g = GameObject.Find(string.Join(" ", w.Skip(1).SkipLast(2)));
					foreach (IDragHandler h in g.GetComponents<IDragHandler>())
						h.OnDrag(new PointerEventData { delta = new Vector2(F(w[w.Length - 2]), F(w[w.Length - 1])) });
					break;
				case "show":
					// Lists every object that is not destroyed and not inside a template, inactive
					// ones included. With a filter, an object shows when any segment of its path
					// matches, so "show Canvas" lists the canvas and all under it.
					foreach (GameObject o in Host.all.Where(o => !o.destroyed && !Host.Root(o).prefab).ToList())
						if (w.Length == 1 || Path(o).Split('/').Contains(rest)) Host.Log(Describe(o));
					break;
				case "prefs": foreach (var p in PlayerPrefs.Values().OrderBy(p => p.Key)) Host.Log(p.Key + " = " + p.Value); break;
				case "load": Scenes.Load(rest); break;
				default: Host.Log("unknown command: " + w[0]); break;
			}
		}
		catch (Exception e)
		{
			Host.Log("cannot " + line.Trim() + " (" + (e is NullReferenceException ? "no such control here" : e.Message) + ")");
		}
	}

	static string Path(GameObject o) => o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name;

	/// <summary>Path, tag, active, position, rotation, and what the object shows.</summary>
	static string Describe(GameObject o)
	{
		string s = Path(o) + " tag=" + o.tag + " active=" + o.activeInHierarchy + " pos=" + o.transform.position + " rot=" + o.transform.eulerAngles;
		string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text ?? o.GetComponent<InputField>()?.text;
		if (text != null) s += " text=\"" + text + "\"";
		if (o.GetComponent<Toggle>() is Toggle t) s += " on=" + t.isOn;
		if (o.GetComponent<Slider>() is Slider sl) s += " value=" + sl.value.ToString("0.00");
		if (o.GetComponent<Button>() is Button b) s += " colour=" + b.colors.normalColor;
		if (o.GetComponent<Image>() is Image im) s += " image=" + im.color;
		if (o.GetComponent<Renderer>()?.material is Material m) s += " texture=" + m.mainTexture?.name + " colour=" + m.color;
		if (o.GetComponent<Camera>() is Camera c) s += " fov=" + c.fov.ToString("0.0") + " enabled=" + c.enabled;
		if (o.GetComponent<Rigidbody>() is Rigidbody r) s += " velocity=" + r.velocity;
		return s;
	}
}
