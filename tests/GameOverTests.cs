/*
 * Tests the game-over screen through World's helpers: each test drives the scene with Run command
 * lines and wait steps, then reads component state from objects found by name. Trophy ownership
 * lives in AppDefine.getAlbums, which counts from zero, so trophy number n sits at index n - 1.
 * OwnTrophy writes that flag, saves it and reloads the scene, so the test goes on with freshly
 * built objects. World gives each test a fresh scene and its own save folder, so no test sees
 * another's trophies, screenshots or loaded scenes. The last test leaves the screen behind and
 * checks the heroine's pose, ragdoll and skeleton copy.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameOverTests : World
{
	/// <summary>
	/// A button counts as shown when its Image component is enabled, whatever the state of its
	/// GameObject.
	/// </summary>
	static bool Shown(string button) { return Get<Image>(button).enabled; }
	static string Played(string name) { return Get<Animator>(name).state; }
	/// <summary>
	/// Slot names count from 1, so Slot(7) is the icon for getAlbums[6], as the unlock test shows.
	/// </summary>
	static GameObject Slot(int number) { return GameObject.Find("GameOver").transform.Find("LifeButtonImage").Find("icon" + number).gameObject; }
	/// <summary>
	/// The name of the most recently loaded scene, used to see where a retry or chapter button led.
	/// </summary>
	static string LastScene() { return SceneManager.loadedScenes.Last(); }

	static void OwnTrophy(int number)
	{
		// Trophy numbers start at 1 while the array starts at 0, and saving comes before Reload
		// because the reload rebuilds every object.
		AppDefine.getAlbums[number - 1] = 1;
		AppDefine.saveData();
		Reload();
	}

	[Fact]
	public void DeathShowsTheScreenThenTheButtonsAndTheScreenshotAtTick20()
	{
		Assert.False(Get<Canvas>("GameOver").enabled);
		// dead2 shows the spider mask at once; 1.8 seconds after dead7 the canvas is up with its
		// text, the mask is cleared and the buttons are still hidden.
		Run("GameOver dead2");
		Assert.True(Shown("MaskSpider"));
		Run("GameOver dead7", "wait 1.8");
		Assert.True(Get<Canvas>("GameOver").enabled);
		Assert.Equal("Oh, it hurts...", Get<Text>("GameOverText").text);
		Assert.False(Shown("MaskSpider"));
		Assert.False(Shown("RetryButton"));

		// After 0.3 seconds more, 2.1 in all, all five buttons and the trophy panel are shown, and
		// death 7's screenshot is written as image7.png in this test's save folder.
		Run("wait 0.3");
		Assert.True(new[] { "RetryButton", "ContinueButton", "AppButton", "RateButton", "TweetButton" }.All(Shown));
		Assert.True(GameObject.Find("LifeButtonImage"));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "image7.png")));
	}

	[Fact]
	public void ContinueShowsForAnEarlyDeathOnlyWithATrophyFrom6On()
	{
		// Owning trophy 5 is not enough for dead3 to offer Continue; the second run owns trophies
		// 5 and 6, and then it is offered.
		OwnTrophy(5);
		Run("GameOver dead3", "wait 2.1");
		Assert.False(Shown("ContinueButton"));

		OwnTrophy(6);
		Run("GameOver dead3", "wait 2.1");
		Assert.True(Shown("ContinueButton"));
	}

	[Fact]
	public void ANewTrophyIsSavedShownAndFlownToItsSlot()
	{
		// A first death 7 sets getAlbums[6], shows sprite achieves_6, plays se_change and disables
		// the trophy button while the icon is in flight.
		Run("GameOver dead7", "wait 2.1");
		Assert.Equal(1, AppDefine.getAlbums[6]);
		Assert.Equal("achieves_6", Get<Image>("GetIconImage").sprite.name);
		Assert.True(Shown("GetIconImage"));
		Assert.Equal("se_change", Get<AudioSource>("AudioManager").clip.name);
		Assert.False(Get<Button>("LifeButton").enabled);

		// At 5.6 seconds the icon is mid-flight, shrunk below full scale and still left of slot 7;
		// by 6.3 seconds it is destroyed, the slot icon is active and the trophy button works
		// again.
		Run("wait 3.5");
		Transform icon = GameObject.Find("GetIconImage").transform, slot = Slot(7).transform;
		Assert.InRange(icon.localScale.x, 0.4f, 0.99f);
		Assert.InRange(icon.position.x, 0.01f, slot.position.x - 0.01f);
		Run("wait 0.7");
		Assert.Null(GameObject.Find("GetIconImage"));
		Assert.True(Slot(7).activeSelf);
		Assert.True(Get<Button>("LifeButton").enabled);

		// After a reload only slot 7 is lit, so the unlock came from the save and not from objects
		// kept in memory.
		Reload();
		Assert.True(Slot(7).activeSelf);
		Assert.False(Slot(8).activeSelf);
	}

	[Fact]
	public void AnOwnedTrophyIsOnlyShownThenHidden()
	{
		// With trophy 7 already owned, the icon shows with no sound, hides 3.1 seconds later and
		// leaves AchieveMove with a duration of 0.
		OwnTrophy(7);
		Run("GameOver dead7", "wait 2.1");
		Assert.True(Shown("GetIconImage"));
		Assert.Null(Get<AudioSource>("AudioManager").clip);
		Run("wait 3.1");
		Assert.False(Shown("GetIconImage"));
		Assert.Equal(0, Get<AchieveMove>("GetIconImage").duration);
	}

	[Fact]
	public void DeathZeroUnlocksNothingAndRetriesToNotify()
	{
		// Death 0 unlocks nothing and writes no albums.txt, and retrying from it loads the notify
		// scene rather than main.
		Run("GameOver dead0", "wait 2.1");
		Assert.Equal(0, AppDefine.getAlbums.Sum());
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "albums.txt")));
		Assert.False(Shown("GetIconImage"));
		Run("GameOver retry", "wait 1.3");
		Assert.Equal("notify", LastScene());
	}

	[Fact]
	public void RetryPressesShowsTheInterstitialThenLoadsMain()
	{
		// Retry disables its button at once and plays ButtonPress with se_button; WaitImage
		// appears between 0.9 and 1.05 seconds, and by 1.3 seconds main has loaded and the canvas
		// is hidden.
		Run("GameOver dead7", "wait 2.1", "GameOver retry");
		Assert.False(Get<Button>("RetryButton").enabled);
		Assert.Equal("ButtonPress", Played("RetryButton"));
		Assert.Equal("se_button", Get<AudioSource>("AudioManager").clip.name);
		Run("wait 0.9");
		Assert.False(Shown("WaitImage"));
		Run("wait 0.15");
		Assert.True(Shown("WaitImage"));
		Run("wait 0.25");
		Assert.Equal("main", LastScene());
		Assert.False(Get<Canvas>("GameOver").enabled);
	}

	[Fact]
	public void ContinueTogglesChapterSelectAndAChapterLoadsItsScene()
	{
		Run("GameOver dead7", "wait 2.1");
		Transform button = GameObject.Find("ContinueButton").transform;
		Vector3 rest = button.localPosition;
		string[] others = { "RetryButton", "AppButton", "RateButton", "TweetButton" };
		string[] chapters = { "Scene1Button", "Scene2Button", "Scene3Button", "Scene4Button", "Scene5Button" };

		// The first retryScene swaps the four other buttons for the five chapter buttons, zooms
		// the trophy panel and moves Continue by (135, 70); the second one undoes all of it
		// exactly.
		Run("GameOver retryScene", "wait 0.5");
		Assert.All(others, b => Assert.False(Shown(b)));
		Assert.All(chapters, b => Assert.True(Shown(b)));
		Assert.Equal("AchieveZoom", Played("LifeButtonImage"));
		Assert.Equal(new Vector3(rest.x + 135, rest.y + 70, rest.z), button.localPosition);

		Run("GameOver retryScene", "wait 0.5");
		Assert.All(others, b => Assert.True(Shown(b)));
		Assert.All(chapters, b => Assert.False(Shown(b)));
		Assert.Equal("AchieveBack", Played("LifeButtonImage"));
		Assert.Equal(rest, button.localPosition);

		// retryScene3 chooses chapter 3, and scene3 has loaded within 1.3 seconds.
		Run("GameOver retryScene3", "wait 1.3");
		Assert.Equal("scene3", LastScene());
	}

	[Fact]
	public void AChapterNumberWithNoSceneLoadsNothing()
	{
		var controller = Get<GameOverController>("GameOver");
		int loaded = SceneManager.loadedScenes.Count;
		// Sets the private chapter number to 6 by reflection, past the five chapter buttons;
		// showing the interstitial then adds no scene to the loaded list.
		typeof(GameOverController).GetField("retrySceneNumber", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(controller, 6);
		Run("GameOver dead7", "wait 2.1", "GameOver showInterstitialScene", "wait 1");
		Assert.Equal(loaded, SceneManager.loadedScenes.Count);
	}

	[Fact]
	public void TheTrophyPanelTogglesExceptDuringChapterSelect()
	{
		// achieveButtonDown alternates zoom and back, but once chapter select has zoomed the
		// panel, pressing it leaves the panel zoomed.
		Run("GameOver dead7", "wait 2.1", "GameOver achieveButtonDown");
		Assert.Equal("AchieveZoom", Played("LifeButtonImage"));
		Run("GameOver achieveButtonDown");
		Assert.Equal("AchieveBack", Played("LifeButtonImage"));
		Run("GameOver retryScene", "GameOver achieveButtonDown");
		Assert.Equal("AchieveZoom", Played("LifeButtonImage"));
	}

	[Fact]
	public void RateAppsAndShareOpenTheirTargetsAndEnableTheButtonsAgain()
	{
		Run("GameOver dead7", "wait 2.1");
		// Output captures the console during three presses, 1.1 seconds apart; the share line
		// holds the game-over text, a hashtag, the rate URL and the screenshot path, which the
		// SocialConnector stub marks as existing.
		string output = Output("GameOver rate", "wait 1.1", "GameOver otherapps", "wait 1.1", "GameOver tweet", "wait 1.1");
		Assert.Contains("OpenURL http://studio.example/ihm/", output);
		Assert.Contains("OpenURL http://studio.example/app/", output);
		string image = Application.persistentDataPath + "/image7.png";
		Assert.Contains("Share: Oh, it hurts... #inhermind  | http://studio.example/ihm/ | " + image + " (image exists)", output);
		Assert.True(Get<Button>("TweetButton").enabled);
	}

	[Fact]
	public void TheHeroineKeepsHerPoseSwitchesRagdollAndCopiesHerSkeleton()
	{
		Transform girl = GameObject.Find("Girl").transform;
		// Collects the Rigidbody of every public GameObject field on GirlController, leaving out
		// objects that have none.
		Rigidbody[] bones = typeof(GirlController).GetFields().Where(f => f.FieldType == typeof(GameObject)).Select(f => (GameObject)f.GetValue(girl.GetComponent<GirlController>()))
			.Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null).ToArray();
		// setGirlPos puts the girl back at (10, 0, 0) after a move, and enableRagdoll does the
		// same before handing her to physics.
		Run("Girl getGirlPos", "move Girl 3 4 5", "Girl setGirlPos");
		Assert.Equal(new Vector3(10, 0, 0), girl.position);

		Run("move Girl 3 4 5", "Girl enableRagdoll");
		Assert.Equal(new Vector3(10, 0, 0), girl.position);
		Assert.False(girl.GetComponent<Animator>().enabled);
		// Eleven of the collected bodies become non-kinematic while the Animator is off;
		// disableRagdoll makes them all kinematic again.
		Assert.Equal(11, bones.Count(b => !b.isKinematic));
		Run("Girl disableRagdoll");
		Assert.True(girl.GetComponent<Animator>().enabled);
		Assert.True(bones.All(b => b.isKinematic));

		// A second controller holding copies of the same bone references can switch the ragdoll on
		// and off and leaves every bone kinematic.
		var bare = new GameObject("BareGirl", typeof(GirlController)).GetComponent<GirlController>();
		foreach (var field in typeof(GirlController).GetFields()) field.SetValue(bare, field.GetValue(girl.GetComponent<GirlController>()));
		Run("BareGirl enableRagdoll", "BareGirl disableRagdoll");
		Assert.True(bones.All(b => b.isKinematic));

		// transformSkeleton puts SkeletonGirl at the girl's position and its spine bone where hers
		// is.
		Run("move Girl 1 2 3", "Girl transformSkeleton");
		Transform skeleton = GameObject.Find("SkeletonGirl").transform;
		Assert.Equal(girl.position, skeleton.position);
		Assert.Equal(girl.Find("Bip01").Find("Bip01_Pelvis").Find("Bip01_Spine").position, skeleton.Find("Bip01").Find("Bip01_Pelvis").Find("Bip01_Spine").position);
	}
}
