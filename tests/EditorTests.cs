// The dice editor scene, driven by the mouse as a user drives it.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests : Game
{
	/// <summary>
	/// The single PaintTexture of the editor scene, found after the base constructor has reset the
	/// host.
	/// </summary>
	PaintTexture paint;
	Material Die => paint.GetComponent<Renderer>().material;

	public EditorTests()
	{
		Play("load editor\nrun 2");
		paint = Host.Live().Select(g => g.GetComponent<PaintTexture>()).Single(p => p != null);
	}

	/// <summary>
	/// Casts a ray from the main camera through the screen point. It reads the die's main texture
	/// at the hit's UV, scaled by 1024 pixels, and returns the grey value: 0 where the brush
	/// lowered it, 1 where Remove raised it, 0.5 where it is untouched.
	/// </summary>
	float HeightUnder(float x, float y)
	{
		Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(x, y, 0)), out RaycastHit hit);
		return ((Texture2D)Die.mainTexture).GetPixel((int)(hit.textureCoord.x * 1024), (int)(hit.textureCoord.y * 1024)).grayscale;
	}

	/// <summary>Presses a colour button, then clicks the palette at the given point of its quad.</summary>
	colorPicker Pick(int button, float x, float y)
	{
		Play("click Color " + button);
		colorPicker picker = paint.picker;
		// The palette is seen through the picker's own camera, so the quad-local point is
		// projected with that camera and not with the main one.
		Vector3 at = picker.cam.WorldToScreenPoint(picker.transform.TransformPoint(new Vector3(x, y, 0)));
		Play($"mouse {at.x} {at.y} down\nrun 1\nmouse {at.x} {at.y} up\nrun 2");
		return picker;
	}

	/// <summary>
	/// Presses, moves dx pixels to the right and releases, one frame each; a dx of 0 makes a single
	/// dab.
	/// </summary>
	void Stroke(int x, int y, int dx) => Play($"mouse {x} {y} down\nrun 1\nmouse {x + dx} {y}\nrun 1\nmouse {x + dx} {y} up\nrun 1");

	[Fact]
	public void ABrushStrokePaintsReliefRebuildsTheNormalMapAndRemoveLiftsIt()
	{
		Texture bump = Die.GetTexture("_BumpMap");
		// While the button is down, the drawing shader is in use and the old normal map remains.
		// Release rebuilds the map, destroys the old one (which then compares equal to null) and
		// brings back the dice shader.
		Play("click Brush\nmouse 400 240 down\nrun 1");
		Assert.Equal("diceDrawing", Die.shader.name);
		Assert.Same(bump, Die.GetTexture("_BumpMap"));
		Play("mouse 400 240 up\nrun 1");
		Assert.Equal(0, HeightUnder(400, 240), 2);
		Assert.NotSame(bump, Die.GetTexture("_BumpMap"));
		Assert.True(bump == null);
		Assert.Equal("dice", Die.shader.name);
		Play("click Remove");
		Stroke(400, 240, 0);
		Assert.Equal(1, HeightUnder(400, 240), 2);
		bump = Die.GetTexture("_BumpMap");
		// A stroke that ends off the die at 20,20 still rebuilds the normal map on release.
		Play("mouse 400 240 down\nrun 1\nmouse 20 20\nrun 1\nmouse 20 20 up\nrun 1");
		Assert.Equal("dice", Die.shader.name);
		Assert.NotSame(bump, Die.GetTexture("_BumpMap"));
	}

	[Fact]
	public void DraggingTurnsTheViewInMoveModeOnly()
	{
		Transform cam = Camera.main.transform;
		float yaw = cam.eulerAngles.y;
		// In the default move mode a 60-pixel drag turns the view by 30 degrees, half a degree a
		// pixel, and paints nothing.
		Stroke(400, 240, 60);
		Assert.Equal(yaw + 30, cam.eulerAngles.y, 1);
		Assert.Equal(0.5f, HeightUnder(460, 240), 2);
		Play("click Brush");
		Stroke(400, 240, 60);
		Assert.Equal(yaw + 30, cam.eulerAngles.y, 1);
	}

	[Fact]
	public void AColourButtonThenAClickOnThePaletteSetsThatColour()
	{
		// The quad point -0.25,-0.25 picks red for colour 2. The choice reaches the swatch and the
		// material's _Color2, leaves colour 1 blue and switches the palette camera off.
		colorPicker picker = Pick(2, -0.25f, -0.25f);
		Assert.Equal(new Color(1, 0, 0), picker.color2);
		Assert.Equal(new Color(1, 0, 0), One<Image>("c2").color);
		Assert.Equal(new Color(1, 0, 0), Die.GetColor("_Color2"));
		Assert.False(picker.cam.enabled);
		Assert.Equal(Color.blue, picker.color1);
		Play("click Color 1\nmouse 400 240 down\nrun 1\nmouse 20 20\nrun 1\nmouse 20 20 up\nrun 1");
		Assert.False(picker.cam.enabled);
	}

	[Fact]
	public void ASavedDieIsListedOnceAndLoadsBackAfterAClear()
	{
		Play("click Dice\nclick Die 3\nclick Brush");
		Stroke(400, 240, 0);
		Pick(1, 0.25f, -0.25f);
		// The name "my die.1" is saved as dice_mydie1, without its space and dot.
		Play("click Menu\nclick OpenSave\ntype Name my die.1\nclick Save");
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "dice_mydie1")));
		Play("click Menu\nclick Clear\nclick Die 5\nrun 1");
		Pick(1, -0.25f, 0.25f);
		Assert.Equal(0.5f, HeightUnder(400, 240), 2);
		// The load list is opened, closed and opened again to check that the saved die is listed
		// only once.
		Play("run 1\nclick Menu\nclick Load\nrun 1\nclick CloseLoad\nclick Menu\nclick Load\nrun 1");
		Assert.Equal(new[] { "mydie1" }, Named("Content").Single().transform.Cast<Transform>().Select(t => t.GetComponentInChildren<Text>().text));
		Play("click mydie1\nrun 1");
		// Loading restores the die kind, its highlighted button, both colours and the painted
		// relief.
		Assert.Equal(3, paint.diceID);
		Assert.Equal(Color.yellow, One<Button>("Die 3").colors.normalColor);
		Assert.Equal(new Color(0, 1, 0), Die.GetColor("_Color"));
		Assert.Equal(Color.black, Die.GetColor("_Color2"));
		Assert.Equal(0, HeightUnder(400, 240), 2);
		Play("click Menu\nclick Play\nrun 1");
		Assert.Equal(5, Host.sceneIndex);
	}
}
