// The old 3D menus talking to the dice dialog: the dice list, the level strip and the sound button.
using System.Linq;
using UnityEngine;
using Xunit;

public class DiceDialogTests : Game
{
	/// <summary>
	/// Loads scene 5 and drags the DiceLabel 150 screen pixels down. It then releases and runs 100
	/// frames so the list slides in and settles. The handlers come back in Host.Live order.
	/// </summary>
	DiceGUIClickHandler[] OpenDiceList()
	{
		Play("load 5\nrun 5");
		Vector3 label = OnGui(Named("DiceLabel").Single().transform.position);
		Play($"touch {label.x} {label.y}\nrun 1\nmove {label.x} {label.y - 150}\nrun 2\nrelease\nrun 100");
		return Host.Live().Select(g => g.GetComponent<DiceGUIClickHandler>()).Where(h => h != null).ToArray();
	}

	void TapChild(DiceGUIClickHandler item, string name)
	{
		Vector3 at = OnGui(item.transform.FindChild(name).position);
		Tap(at.x, at.y);
	}

	[Fact]
	public void PullingTheLabelOpensTheListAndATapLeavesOneDieOfThatKind()
	{
		DiceGUIClickHandler[] items = OpenDiceList();
		Assert.InRange(items[0].transform.position.y, -0.2f, -0.1f);
		// The menu first adds one die of kind 0. The tap on the second item must therefore replace
		// that die rather than add to it, leaving one die named after kind 1 and counts of 0, 1,
		// 0.
		Play("click OpenMenu\nclick Add 0\nclick CloseMenu");
		Vector3 at = OnGui(items[1].transform.position);
		Tap(at.x, at.y);
		Assert.Equal("DiceLow 1(Clone)", Dice().Single().name);
		Assert.Equal(new[] { "0", "1", "0" }, items.Take(3).Select(i => i.text.text));
		Play("run 100");
		Assert.True(items[0].transform.position.y > 0.5f);
	}

	[Fact]
	public void PlusAndMinKeepTheCountWithinZeroToFive()
	{
		DiceGUIClickHandler[] items = OpenDiceList();
		// Five plus taps reach the limit of 5, and the saved count, the label and the live dice
		// all show it; the sixth min tap below checks that the count stops at 0.
		for (int i = 0; i < 5; i++) TapChild(items[0], "plus");
		Assert.Equal(5, PlayerPrefs.GetInt("Dice0"));
		Assert.Equal("5", items[0].text.text);
		Assert.Equal(5, Dice().Length);
		for (int i = 0; i < 6; i++) TapChild(items[0], "min");
		Assert.Equal(0, PlayerPrefs.GetInt("Dice0"));
		Assert.Equal("0", items[0].text.text);
		Assert.Empty(Dice());
	}

	[Fact]
	public void ALockedDieOpensTheStore()
	{
		DiceGUIClickHandler[] items = OpenDiceList();
		// Three upward swipes from y 460 to 20 in 40-pixel steps scroll the list until a locked
		// item shows; Single needs exactly one handler marked buy.
		for (int swipe = 0; swipe < 3; swipe++)
		{
			Play("touch 400 460\nrun 1");
			for (int y = 420; y >= 20; y -= 40) Play($"move 400 {y}\nrun 1");
			Play("release\nrun 20");
		}
		Play("run 200");
		DiceGUIClickHandler locked = items.Single(i => i.buy);
		Vector3 at = OnGui(locked.transform.position);
		Tap(at.x, at.y);
		// A locked die opens the store link instead of adding one, so its saved count stays 0.
		Assert.True(Logged("open url: market://details?q=pname"));
		Assert.Equal(0, PlayerPrefs.GetInt("Dice6"));
	}

	[Fact]
	public void AWorldTappedInTheLevelStripIsSavedAndOpenedThroughSceneZero()
	{
		Play("load 5\nrun 5");
		OpenLevelStrip();
		// The point 400,312 is where a world is expected in the strip. The save and the banner
		// release happen on the tap and the load of scene 0 two frames later; scene 0 then
		// forwards to the saved world 1.
		Tap(400, 312);
		Assert.True(Logged("banner: destroy"));
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Play("run 2");
		Assert.True(Logged("scene: load 0"));
		Assert.Equal(1, Host.sceneIndex);
	}

	[Fact]
	public void TheSoundButtonMutesAndUnmutesAndItsIconFollows()
	{
		// Space slides in the panel that holds the sound icon.
		Play("load 5\nrun 5\nkey Space\nrun 100");
		Renderer icon = Named("sound").Single().GetComponent<Renderer>();
		Assert.Equal("sound on", icon.material.mainTexture.name);
		Vector3 at = OnGui(icon.transform.position);
		Tap(at.x, at.y);
		Assert.Equal(0, AudioListener.volume);
		// The default of 1 keeps a missing key from passing for muted.
		Assert.Equal(0, PlayerPrefs.GetFloat("volume", 1));
		Play("click OpenMenu\nclick Options\nrun 1");
		Assert.Equal("Volume 0%", One<UnityEngine.UI.Text>("VolumeText").text);
		Assert.Equal("sound off", icon.material.mainTexture.name);
		// A second tap restores volume 1, and the options slider follows it.
		Tap(at.x, at.y);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, One<UnityEngine.UI.Slider>("Volume").value);
	}
}
