// One test a job of the worlds, then the rules those jobs rest on.
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Game
{
	[Fact]
	public void StartOpensTheSavedWorldWithTheSavedQuality()
	{
		// With nothing saved, scene 0 forwards to world 5. Once level 3 and quality 2 are saved,
		// the same start opens world 3 at quality 2.
		Play("load 0\nrun 2");
		Assert.Equal(5, Host.sceneIndex);
		PlayerPrefs.SetInt("q", 2);
		PlayerPrefs.SetInt("level", 3);
		Play("load 0\nrun 2");
		Assert.Equal(3, Host.sceneIndex);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void OneDieIsThrownLandsOnTheTableAndATapRethrowsIt()
	{
		// After 150 frames the single starting die is the low model of kind 0. It rests between y
		// 0.15 and 0.3 and has played its hit sound.
		Play("load 5\nrun 150");
		GameObject die = Dice().Single();
		Assert.Equal("DiceLow 0(Clone)", die.name);
		Assert.InRange(die.transform.position.y, 0.15f, 0.3f);
		Assert.True(Logged("sound: hit"));
		// A tap at 60,60 throws the die again with an upward speed above 3.
		Tap(60, 60);
		Assert.True(die.GetComponent<Rigidbody>().velocity.y > 3);
	}

	[Fact]
	public void ATapRethrowsButALongPressDoesNotAndADragFlicksTheHeldDie()
	{
		Play("load 5\nrun 150");
		Rigidbody die = Dice().Single().GetComponent<Rigidbody>();
		// A press held for 30 frames counts as a long press, so the die is not thrown and stays
		// nearly still.
		Play("touch 60 60\nrun 30\nrelease\nrun 2");
		Assert.True(die.velocity.magnitude < 1);
		Vector3 at = OnScreen(die.transform.position);
		// Pressing on the die's own screen point grabs it, and 40 frames at 400,100 lift it to a
		// height of 0.4 to 1.5. A last 20-pixel move before release flicks it sideways with little
		// upward speed.
		Play($"touch {at.x} {at.y}\nrun 2\nmove 400 100\nrun 40");
		Assert.InRange(die.transform.position.y, 0.4f, 1.5f);
		Play("move 420 100\nrun 1\nrelease\nrun 2");
		Assert.True(die.velocity.y < 1 && new Vector2(die.velocity.x, die.velocity.z).magnitude > 0.1f);
	}

	[Fact]
	public void ADieThatLeavesTheViewReturnsToRespawnAndTiltSteersGravity()
	{
		// With the Gravity option on, a tilt of 0.5, 0, -1 gives gravity (0.5, -1, 0) times 9.81.
		Play("load 5\nrun 5\nclick OpenMenu\nclick Options\ntoggle Gravity\ntilt 0.5 0 -1\nrun 1");
		Assert.Equal(new Vector3(0.5f, -1, 0) * 9.81f, Physics.gravity);
		GameObject die = Dice().Single();
		// A die dropped to y -50 is back at the Respawn point after one frame.
		die.transform.position = new Vector3(0, -50, 0);
		Play("run 1");
		Assert.Equal(GameObject.FindGameObjectWithTag("Respawn").transform.position, die.transform.position);
		Play("toggle Gravity\nrun 1");
		Assert.Equal(new Vector3(0, -9.81f, 0), Physics.gravity);
	}

	[Fact]
	public void MenuButtonsAddRemoveAndChooseDiceWithinFiveAKind()
	{
		Play("load 5\nrun 5\nclick OpenMenu");
		// Six Add clicks stop at five of kind 1; with the starting die of kind 0 that makes six
		// dice.
		for (int i = 0; i < 6; i++) Play("click Add 1");
		Assert.Equal(5, PlayerPrefs.GetInt("Dice1"));
		Assert.Equal("5", One<Text>("Status 1").text);
		Assert.Equal(6, Dice().Length);
		// Removing kind 2 at zero leaves it at 0, and removing one of kind 1 leaves four, five
		// dice in all.
		Play("click Remove 2\nclick Remove 1\nrun 1");
		Assert.Equal(0, PlayerPrefs.GetInt("Dice2"));
		Assert.Equal("4", One<Text>("Status 1").text);
		Assert.Equal(5, Dice().Length);
		// Single replaces every die with one of kind 3. A kind with none shows an empty status,
		// not 0.
		Play("click Single 3\nrun 1");
		Assert.Equal("DiceLow 3(Clone)", Dice().Single().name);
		Assert.Equal("", One<Text>("Status 1").text);
		Assert.Equal("1", One<Text>("Status 3").text);
	}

	[Fact]
	public void AWorldButtonReleasesTheBannerSavesTheWorldAndReloadsIntoIt()
	{
		// Choosing world 3 releases the banner, saves the level and loads scene 0, which forwards
		// to world 3 within the three frames run.
		Play("load 5\nrun 5\nclick OpenMenu\nclick Worlds\nclick World 3\nrun 3");
		Assert.True(Logged("banner: destroy"));
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.True(Logged("scene: load 0"));
		Assert.Equal(3, Host.sceneIndex);
	}

	[Fact]
	public void ALockedWorldOpensTheStoreInsteadOfChoosing()
	{
		Play("load 5\nrun 5\nclick OpenMenu\nclick Worlds\nclick World 2\nrun 2");
		Assert.True(Logged("open url: market://details?q=pname"));
		OpenLevelStrip();
		// Swiping up from 460 to 180 and settling for 150 frames brings the locked world into the
		// strip. Exactly one holder is marked buy, and it shows its buy texture.
		Play("touch 400 460");
		for (int y = 440; y >= 180; y -= 20) Play($"move 400 {y}\nrun 1");
		Play("run 10\nrelease\nrun 150");
		Assert.Equal("buy world 2", Host.Live().Single(g => g.GetComponent<LevelIDHolder>()?.buy == true).GetComponent<Renderer>().material.mainTexture.name);
		// Tapping it opens the store a second time and leaves the player in world 5.
		Tap(400, 312);
		Assert.Equal(5, Host.sceneIndex);
		Assert.Equal(2, log.Count(l => l.Contains("market://details?q=pname")));
	}

	[Fact]
	public void AQualityButtonSetsQualityEffectsAndTheDiceModel()
	{
		Play("load 5\nrun 5");
		OpenLevelStrip();
		QualityIDHolder[] buttons = Host.Live().Select(g => g.GetComponent<QualityIDHolder>()).Where(q => q != null).ToArray();
		Vector3 at = OnGui(buttons[3].transform.position);
		Tap(at.x, at.y);
		// Quality 3 is saved and applied, turns on all three effects and swaps the low die model
		// for the full one. The chosen button turns white and the others grey.
		Assert.Equal(3, PlayerPrefs.GetInt("q"));
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.True(Camera.main.GetComponent<Bloom>().enabled && Camera.main.GetComponent<ScreenSpaceAmbientOcclusion>().enabled && Camera.main.GetComponent<VignetteAndChromaticAberration>().enabled);
		Assert.Equal("Dice 0(Clone)", Dice().Single().name);
		Assert.Equal(Color.white, buttons[3].GetComponent<Renderer>().material.color);
		Assert.Equal(Color.gray, buttons[0].GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void QualityZeroAndThreeForceTheEffectsWhileOneAndTwoKeepThem()
	{
		// At quality 2 the Bloom set by hand stays on and AO stays off. Quality 0 turns Bloom and
		// its toggle off and brings back the low model.
		Play("load 5\nrun 5\nclick OpenMenu\nclick Options\ntoggle Bloom\nclick Quality 2\nrun 1");
		Assert.True(Camera.main.GetComponent<Bloom>().enabled);
		Assert.False(Camera.main.GetComponent<ScreenSpaceAmbientOcclusion>().enabled);
		Assert.Equal("Dice 0(Clone)", Dice().Single().name);
		Play("click Quality 0\nrun 1");
		Assert.False(One<Toggle>("Bloom").isOn || Camera.main.GetComponent<Bloom>().enabled);
		Assert.Equal("DiceLow 0(Clone)", Dice().Single().name);
		// Quality 3 switches AO on, and quality 1 afterwards keeps it.
		Play("click Quality 3\nclick Quality 1\nrun 1");
		Assert.True(One<Toggle>("AO").isOn && Camera.main.GetComponent<ScreenSpaceAmbientOcclusion>().enabled);
	}

	[Fact]
	public void OptionsAreSavedAndRestoredAfterARestart()
	{
		// The slider at 0.4 shows as 40% and sets the listener volume.
		Play("load 5\nrun 5\nclick OpenMenu\nclick Options\nslide Volume 0.4\ntoggle AO\ntoggle Vignette\ntoggle Gravity\nrun 1");
		Assert.Equal("Volume 40%", One<Text>("VolumeText").text);
		Assert.Equal(0.4f, AudioListener.volume);
		// Loading scene 0 restarts into world 5, with volume, toggles and the AO effect restored
		// as saved.
		Play("load 0\nrun 3\nclick OpenMenu\nclick Options");
		Assert.Equal(5, Host.sceneIndex);
		Assert.Equal(0.4f, One<Slider>("Volume").value);
		Assert.Equal(0.4f, AudioListener.volume);
		Assert.True(One<Toggle>("AO").isOn && One<Toggle>("Vignette").isOn && One<Toggle>("Gravity").isOn);
		Assert.False(One<Toggle>("Bloom").isOn);
		Assert.True(Camera.main.GetComponent<ScreenSpaceAmbientOcclusion>().enabled);
	}

	[Fact]
	public void MenusOpenCloseSwitchPanelsAndOpenTheLinks()
	{
		Play("load 5\nrun 5");
		Assert.False(Named("Menu").Any());
		// In the opened menu SexImage has no button, and its row has only the buy button.
		Play("click OpenMenu");
		Assert.Null(One<Image>("SexImage").GetComponent<Button>());
		Assert.False(Named("SexAddButton").Any());
		Assert.True(Named("SexBuyButton").Any());
		// Options replaces the dice panel and hides OpenMenu; Rate and Buy open two different
		// store links.
		Play("click Options\nclick Rate\nclick Buy");
		Assert.False(Named("OpenMenu").Any());
		Assert.False(Named("DicePanel").Any());
		Assert.Equal(2, log.Where(l => l.StartsWith("open url: market://details?id=")).Distinct().Count());
		Play("click CloseMenu");
		Assert.False(Named("Menu").Any());
	}

	[Fact]
	public void TheSettingsPanelSlidesInWithAKeyAndOutWithItsCloseButton()
	{
		// Space slides the settings panel to y 0 and hides LevelBG. Its close button slides it
		// back to about -1 and brings LevelBG back.
		Play("load 5\nrun 5\nkey Space\nrun 100");
		Transform panel = Named("SettingsPanel").Single().transform;
		Assert.InRange(panel.position.y, -0.05f, 0.05f);
		Assert.False(Named("LevelBG").Any());
		Vector3 close = OnGui(Named("close").Single().transform.position);
		Tap(close.x, close.y);
		Play("run 100");
		Assert.InRange(panel.position.y, -1.05f, -0.95f);
		Assert.True(Named("LevelBG").Any());
	}

	[Fact]
	public void TwoFingersOrbitAndPinchZoomsTheTableCamera()
	{
		Play("load 5\nrun 5");
		Transform cam = Camera.main.transform, table = Named("Table").Single().transform;
		float distance = Vector3.Distance(cam.position, table.position), yaw = cam.eulerAngles.y;
		// Two fingers move together 10 pixels to orbit, then spread to 220 apart to pinch. After
		// 200 frames the yaw lies between 40 and 50 and the camera is more than 2 units closer to
		// the table.
		Play("touch 300 240 500 240\nrun 1\nmove 310 240 510 240\nrun 1\nmove 300 240 520 240\nrun 1\nrelease\nrun 200");
		Assert.InRange(cam.eulerAngles.y, 40, 50);
		Assert.True(Vector3.Distance(cam.position, table.position) < distance - 2);
	}

	[Fact]
	public void OtherWorldsBlendViewpointsAndTheLayoutFitsTheScreen()
	{
		// In world 1 a one-finger upward drag moves the camera more than 0.5. Spreading two
		// fingers from 300 to 700 apart leaves the field of view between 30 and 45.
		Play("load 1\nrun 100");
		Camera cam = Camera.main;
		Vector3 before = cam.transform.position;
		Play("touch 400 100\nrun 1");
		for (int y = 120; y <= 300; y += 20) Play($"move 400 {y}\nrun 1");
		Play("release\nrun 100");
		Assert.True(Vector3.Distance(before, cam.transform.position) > 0.5f);
		Play("touch 300 240 500 240\nrun 1");
		for (int d = 150; d <= 350; d += 50) Play($"move {400 - d} 240 {400 + d} 240\nrun 1");
		Play("release\nrun 100");
		Assert.InRange(cam.fov, 30, 45);
		// The columns, background and table are checked against the camera's aspect.
		Assert.Equal(330, Named("col1").Single().transform.localRotation.eulerAngles.x, 1);
		Assert.Equal(Mathf.Atan(cam.aspect / 1.73205f) * Mathf.Rad2Deg, Named("col3").Single().transform.localRotation.eulerAngles.y, 1);
		Assert.Equal(cam.aspect, Named("Background").Single().transform.localScale.x, 3);
		Assert.Equal(new Vector3(cam.aspect, 1, 1), Named("Table").Single().transform.localScale, (a, b) => a == b);
		Vector3 light = Named("Directional Light").Single().transform.forward;
		// A tilt turns the directional light.
		Play("tilt 0 0.5 -0.5\nrun 1");
		Assert.True(Vector3.Distance(light, Named("Directional Light").Single().transform.forward) > 0.1f);
	}

	[Fact]
	public void FlowersGrowBranchBloomShedPetalsAndDieInABurst()
	{
		// After 400 frames a flower has a rose named f0 with petals, and an object with a
		// two-letter name starting with s exists.
		Play("load 5\nrun 400");
		GameObject flower = Named("flowerroot(Clone)").First();
		Transform rose = flower.GetComponentInChildren<roseScript>().transform;
		Assert.Equal("f0", rose.name);
		Assert.Contains(Host.Live(), g => g.name.Length == 2 && g.name[0] == 's');
		Assert.Contains(rose.Cast<Transform>(), t => t.name == "petal(Clone)");
		// 850 frames later the flower is destroyed, which Object's bool conversion reports as
		// false. A burst remains, and the table's texture offset has passed 0.2.
		Play("run 850");
		Assert.False(flower);
		Assert.Contains(Host.Live(), g => g.name == "burst(Clone)");
		Assert.True(Named("Table").Single().GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x > 0.2f);
	}

	[Fact]
	public void DraggingTheMenuWindowMovesIt()
	{
		Play("load 5\nrun 5\nclick OpenMenu");
		Vector3 before = Named("Menu").Single().transform.position;
		// The drag offset moves the menu's world position by exactly 30 and -20.
		Play("drag Menu 30 -20");
		Assert.Equal(before + new Vector3(30, -20, 0), Named("Menu").Single().transform.position);
	}

	[Fact]
	public void AWorldShowsABannerThatChangingWorldReleases()
	{
		Play("load 5\nrun 2");
		// A world creates and loads its banner within two frames and destroys it only when another
		// world is chosen.
		Assert.True(Logged("banner: create") && Logged("banner: load"));
		Assert.False(Logged("banner: destroy"));
		Play("click OpenMenu\nclick Worlds\nclick World 1");
		Assert.True(Logged("banner: destroy"));
	}
}
