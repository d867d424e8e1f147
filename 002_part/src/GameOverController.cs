/*
 * Runs the game-over screen as a small state machine that advances only when the shared
 * AppDefine.tick changes. Awake hides the canvas and loads saved album data, and one of the dead0
 * to dead28 methods, called from outside, sets the message, records deadNumber, resets the tick
 * and shows the canvas. At tick 20 the buttons appear, the album entry for deadNumber is saved and
 * a screenshot is captured. Button handlers lock the buttons, play a press animation and sound,
 * and after one second either show an interstitial ad, open a link or share. Update then waits for
 * AdsController.is_close_interstitial before loading the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Runtime.InteropServices;

public class GameOverController : MonoBehaviour
{
	/// <summary>
	/// READY means no dead method has been called yet, and INIT counts ticks up to 20. WAIT idles
	/// until a button is pressed, ADS and ADSSCENE poll for the interstitial to close, and RETRY
	/// and RETRYSCENE load a scene.
	/// </summary>
	private const int GAMEOVER_READY = -1;
	private const int GAMEOVER_INIT = 0;
	private const int GAMEOVER_WAIT = 1;
	private const int GAMEOVER_ADS = 2;
	private const int GAMEOVER_RETRY = 3;
	private const int GAMEOVER_ADSSCENE = 4;
	private const int GAMEOVER_RETRYSCENE = 5;
	/// <summary>
	/// Holds one of the GAMEOVER_ constants, and Update reads it once per changed tick.
	/// </summary>
	int	gameoverStatus;
	/// <summary>
	/// Set by the dead methods to 0 through 28. A value of 0 skips the achievement step and makes a
	/// retry load "notify". Any other value n selects getAlbums[n-1], the sprite "achieves_(n-1)"
	/// and the child "icon n", and every value names the screenshot file.
	/// </summary>
	int deadNumber;
	/// <summary>
	/// True while the life panel is zoomed in; achieveButtonDown and retryScene both toggle it.
	/// </summary>
	bool achieveButtonZoom;
	/// <summary>
	/// Set by getAchieve when the album entry was still 0 before this death, so that achieveMove
	/// plays a sound and flies the icon into the panel.
	/// </summary>
	bool	newelyFlag;

	public	Image 	maskSpider;

	public	Text	gameOverText;
	public	Button	retryButton;
	public	Button	continueButton;
	public	Button	appButton;
	public	Button	rateButton;
	public	Button	tweetButton;
	public	Image	waitImage;
	public	Button	lifeButton;
	public	Image	lifeButtonImage;
	public	Image	getIconImage;

	public	Button	scene1Button;
	public	Button	scene2Button;
	public	Button	scene3Button;
	public	Button	scene4Button;
	public	Button	scene5Button;
	/// <summary>
	/// True while the continue button is slid out and the five scene buttons are shown; while it is
	/// true, achieveButtonDown does nothing.
	/// </summary>
	bool sceneRetryZoom;
	/// <summary>
	/// The continue button's local position, captured at tick 20; retryButtonMove uses it as both
	/// the start point and the return point of the slide.
	/// </summary>
	Vector3 sceneRetryButtonPos;

	/// <summary>
	/// Set to 1 through 5 by retryScene1 to retryScene5; in GAMEOVER_RETRYSCENE any other value
	/// matches no case and loads nothing.
	/// </summary>
	int retrySceneNumber;
	/// <summary>
	/// The last tick value that Update processed.
	/// </summary>
	int tickBak;

	/// <summary>
	/// Keeps the canvas hidden and the state at READY until a dead method runs. loadData must come
	/// before setLifeButtons because setLifeButtons reads getAlbums.
	/// </summary>
	void Awake()
	{
		AppDefine.Init();
		AppDefine.tick = 0;

		gameoverStatus = GAMEOVER_READY;

		gameObject.GetComponent<Canvas>().enabled = false;
		waitImage.enabled = false;

		AppDefine.loadData();
		setLifeButtons();

		achieveButtonZoom = false;
		sceneRetryZoom = false;
	}

	/// <summary>
	/// Hides the button images and the scene buttons; the Button components themselves stay
	/// enabled.
	/// </summary>
	void Start()
	{
		AppDefine.Start();
		tickBak = AppDefine.tick;

		allButtonDisplay(false);
		getIconImage.enabled = false;

		sceneButtonDisp(false);
	}

	/// <summary>
	/// Resetting the tick to 0 makes INIT count its 20 ticks from this call rather than from scene
	/// start.
	/// </summary>
	private void deadReady()
	{
		AppDefine.tick = 0;
		gameoverStatus = GAMEOVER_INIT;
		gameObject.GetComponent<Canvas>().enabled = true;
	}

	/// <summary>
	/// Every dead method follows the same pattern, and only dead2 and dead5 show maskSpider.
	/// </summary>
	public void dead0()
	{
		deadReady();
		gameOverText.text = "Please play with sound on...";
		maskSpider.enabled = false;
		deadNumber = 0;
	}

	public void dead1()
	{
		deadReady();
		gameOverText.text = "I wonder if I have \"ability to get an airplane closer.\"";
		maskSpider.enabled = false;
		deadNumber = 1;
	}

	public void dead2()
	{
		deadReady();
		gameOverText.text = "It looks as if I can \"RETRY\" even though I am killed.";
		maskSpider.enabled = true;
		deadNumber = 2;
	}

	public void dead3()
	{
		deadReady();
		gameOverText.text = "Please watch your step...";
		maskSpider.enabled = false;
		deadNumber = 3;
	}

	public void dead4()
	{
		deadReady();
		gameOverText.text = "You can touch the 'canvas' in the upper right corner.";
		maskSpider.enabled = false;
		deadNumber = 4;
	}

	public void dead5()
	{
		deadReady();
		gameOverText.text = "Please don't set so many bombs...";
		maskSpider.enabled = true;
		deadNumber = 5;
	}

	public void dead6()
	{
		deadReady();
		gameOverText.text = "I found my life \"threatened\" by someone...";
		maskSpider.enabled = false;
		deadNumber = 6;
	}

	public	void dead7()
	{
		deadReady();
		gameOverText.text = "Oh, it hurts...";
		maskSpider.enabled = false;
		deadNumber = 7;
	}

	public	void dead8()
	{
		deadReady();
		gameOverText.text = "Unchanged suction power";
		maskSpider.enabled = false;
		deadNumber = 8;
	}

	public	void dead9()
	{
		deadReady();
		gameOverText.text = "By just a sudden impulse...";
		maskSpider.enabled = false;
		deadNumber = 9;
	}

	public	void dead10()
	{
		deadReady();
		gameOverText.text = "It looks as if \"get a big metal closer to myself.\"";
		maskSpider.enabled = false;
		deadNumber = 10;
	}

	public	void dead11()
	{
		deadReady();
		gameOverText.text = "It looks as if \"terrible occurring over the world.\"";
		maskSpider.enabled = false;
		deadNumber = 11;
	}

	public	void dead12()
	{
		deadReady();
		gameOverText.text = "Be careful about the hot water.";
		maskSpider.enabled = false;
		deadNumber = 12;
	}

	public	void dead13()
	{
		deadReady();
		gameOverText.text = "I don't understand unless see a screenshot of GooglePlay.";
		maskSpider.enabled = false;
		deadNumber = 13;
	}

	public	void dead14()
	{
		deadReady();
		gameOverText.text = "Please survive even after you have escaped.";
		maskSpider.enabled = false;
		deadNumber = 14;
	}

	public	void dead15()
	{
		deadReady();
		gameOverText.text = "This is the expected circumstance.";
		maskSpider.enabled = false;
		deadNumber = 15;
	}

	public	void dead16()
	{
		deadReady();
		gameOverText.text = "That is a \"rocket\" to all appearance...";
		maskSpider.enabled = false;
		deadNumber = 16;
	}

	public	void dead17()
	{
		deadReady();
		gameOverText.text = "This isn't a good design only this room...";
		maskSpider.enabled = false;
		deadNumber = 17;
	}

	public void dead18()
	{
		deadReady();
		gameOverText.text = "\"I am me and I am a twin, right?\"";
		maskSpider.enabled = false;
		deadNumber = 18;
	}

	public void dead19()
	{
		deadReady();
		gameOverText.text = "Please watch your step - again.";
		maskSpider.enabled = false;
		deadNumber = 19;
	}

	public void dead20()
	{
		deadReady();
		gameOverText.text = "It is waxed well...";
		maskSpider.enabled = false;
		deadNumber = 20;
	}

	public void dead21()
	{
		deadReady();
		gameOverText.text = "...I, is it a small bomb!?";
		maskSpider.enabled = false;
		deadNumber = 21;
	}

	public void dead22()
	{
		deadReady();
		gameOverText.text = "This isn't made by marble but made by concrete...";
		maskSpider.enabled = false;
		deadNumber = 22;
	}

	public void dead23()
	{
		deadReady();
		gameOverText.text = "Please don't set so many bombs - again.";
		maskSpider.enabled = false;
		deadNumber = 23;
	}

	public void dead24()
	{
		deadReady();
		gameOverText.text = "No one is in!";
		maskSpider.enabled = false;
		deadNumber = 24;
	}

	public void dead25()
	{
		deadReady();
		gameOverText.text = "This door is poorly fitted...";
		maskSpider.enabled = false;
		deadNumber = 25;
	}

	public void dead26()
	{
		deadReady();
		gameOverText.text = "She says it is \"We'll need more\"...";
		maskSpider.enabled = false;
		deadNumber = 26;
	}

	public void dead27()
	{
		deadReady();
		gameOverText.text = "I wish I could eat...buckwheat noodle...";
		maskSpider.enabled = false;
		deadNumber = 27;
	}

	/// <summary>
	/// 28 is the highest number, so getAchieve writes up to getAlbums[27], the last of the 28
	/// entries that setLifeButtons reads.
	/// </summary>
	public void dead28()
	{
		deadReady();
		gameOverText.text = "'In Her Mind' mission complete!";
		maskSpider.enabled = false;
		deadNumber = 28;
	}

	void Update()
	{
		AppDefine.Update();

		// The state switch runs at most once per tick value, not once per frame.
		if(tickBak != AppDefine.tick) {
			tickBak = AppDefine.tick;

			switch( gameoverStatus )
			{
			case GAMEOVER_READY:	// 始動前
				break;

			case GAMEOVER_INIT:	// ゲームオーバー
				// For a nonzero deadNumber, the life button stays disabled until achieveMove
				// re-enables it after the icon animation.
				if(AppDefine.tick == 20) {
					if(deadNumber != 0) {
						lifeButton.enabled = false;
						getAchieve();
					}
				
					allButtonDisplay(true);
					// The screenshot is taken after the frame in which the buttons were made
					// visible.
					StartCoroutine( TakeScreenshot() );

					// Captured here, after the buttons are shown, so that retryButtonMove can
					// slide the button away and back from this spot.
					sceneRetryButtonPos = continueButton.GetComponent<RectTransform>().localPosition;
					if(AppDefine.DEBUG_LOG) Debug.Log("sceneRetryButtonPos=" + sceneRetryButtonPos);
				
					gameoverStatus = GAMEOVER_WAIT;
				}
				break;

			case GAMEOVER_WAIT:	// ボタン押下待ち
				break;

			case GAMEOVER_ADS:
				if(AdsController.is_close_interstitial) {
					gameoverStatus = GAMEOVER_RETRY;
				}
				break;

			case GAMEOVER_RETRY:
				// deadNumber 0 leads to the "notify" scene; every other death reloads "main".
				if(deadNumber == 0) {
					SceneManager.LoadScene("notify");
				}
				else {
					SceneManager.LoadScene("main");
				}
				break;

			case GAMEOVER_ADSSCENE:
				if(AdsController.is_close_interstitial) {
					gameoverStatus = GAMEOVER_RETRYSCENE;
				}
				break;

			case GAMEOVER_RETRYSCENE:
				// Scene button 1 maps to "main", and buttons 2 to 5 map to "scene2" through
				// "scene5".
				switch( retrySceneNumber )
				{
				case 1:
					SceneManager.LoadScene("main");
					break;
				case 2:
					SceneManager.LoadScene("scene2");
					break;
				case 3:
					SceneManager.LoadScene("scene3");
					break;
				case 4:
					SceneManager.LoadScene("scene4");
					break;
				case 5:
					SceneManager.LoadScene("scene5");
					break;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Locking the buttons stops a second tap during the one-second delay. Invoke looks up the
	/// target by name, so renaming showInterstitial breaks this call.
	/// </summary>
	public void retry()
	{
		if(AppDefine.DEBUG_LOG) Debug.Log("retry()");
		allButtonEnabled(false);
		retryButton.GetComponentInChildren<Animator>().Play("ButtonPress");
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_button");
		Invoke("showInterstitial", 1);
	}

	/// <summary>
	/// Shows the wait image while the ad is up, and switches Update to polling for the ad to close.
	/// </summary>
	private	void showInterstitial()
	{
		waitImage.enabled = true;
		AdsController.showInterstitial();
		gameoverStatus = GAMEOVER_ADS;
	}

	/// <summary>
	/// Toggles the scene-select view. The first press hides the other button images, slides the
	/// continue button up and right, shows the five scene buttons and zooms the life panel. The
	/// second press reverses each of those steps. This handler does not lock the buttons.
	/// </summary>
	public	void retryScene()
	{
		if(AppDefine.DEBUG_LOG) Debug.Log("retryScene()");
		continueButton.GetComponentInChildren<Animator>().Play("ButtonPress");
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_button");

		if(!sceneRetryZoom) {
			sceneRetryZoom = true;

			retryButton.GetComponentInChildren<Image>().enabled = false;
			appButton.GetComponentInChildren<Image>().enabled = false;
			rateButton.GetComponentInChildren<Image>().enabled = false;
			tweetButton.GetComponentInChildren<Image>().enabled = false;
			StartCoroutine( retryButtonMove(sceneRetryZoom) );

			sceneButtonDisp(true);
			lifeButtonImage.GetComponent<Animator>().Play("AchieveZoom");
			achieveButtonZoom = true;
		}
		else {
			sceneRetryZoom = false;

			retryButton.GetComponentInChildren<Image>().enabled = true;
			appButton.GetComponentInChildren<Image>().enabled = true;
			rateButton.GetComponentInChildren<Image>().enabled = true;
			tweetButton.GetComponentInChildren<Image>().enabled = true;
			StartCoroutine( retryButtonMove(sceneRetryZoom) );

			sceneButtonDisp(false);
			lifeButtonImage.GetComponent<Animator>().Play("AchieveBack");
			achieveButtonZoom = false;
		}
	}

	/// <summary>
	/// Works like retry but first records the chosen scene. showInterstitialScene hides the scene
	/// buttons, and the loading happens in GAMEOVER_RETRYSCENE.
	/// </summary>
	public	void retryScene1()
	{
		if(AppDefine.DEBUG_LOG) Debug.Log("retryScene1()");
		retrySceneNumber = 1;
		allButtonEnabled(false);
		scene1Button.GetComponentInChildren<Animator>().Play("ButtonPress");
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_button");
		Invoke("showInterstitialScene", 1);
	}

	public	void retryScene2()
	{
		if(AppDefine.DEBUG_LOG) Debug.Log("retryScene2()");
		retrySceneNumber = 2;
		allButtonEnabled(false);
		scene2Button.GetComponentInChildren<Animator>().Play("ButtonPress");
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_button");
		Invoke("showInterstitialScene", 1);
	}

	public	void retryScene3()
	{
		if(AppDefine.DEBUG_LOG) Debug.Log("retryScene3()");
		retrySceneNumber = 3;
		allButtonEnabled(false);
		scene3Button.GetComponentInChildren<Animator>().Play("ButtonPress");
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_button");
		Invoke("showInterstitialScene", 1);
	}

	public	void retryScene4()
	{
		if(AppDefine.DEBUG_LOG) Debug.Log("retryScene4()");
		retrySceneNumber = 4;
		allButtonEnabled(false);
		scene4Button.GetComponentInChildren<Animator>().Play("ButtonPress");
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_button");
		Invoke("showInterstitialScene", 1);
	}

	public	void retryScene5()
	{
		if(AppDefine.DEBUG_LOG) Debug.Log("retryScene5()");
		retrySceneNumber = 5;
		allButtonEnabled(false);
		scene5Button.GetComponentInChildren<Animator>().Play("ButtonPress");
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_button");
		Invoke("showInterstitialScene", 1);
	}

	/// <summary>
	/// The scene buttons are not part of allButtonEnabled, so here they are hidden instead.
	/// </summary>
	private	void showInterstitialScene()
	{
		sceneButtonDisp(false);
		waitImage.enabled = true;
		AdsController.showInterstitial();
		gameoverStatus = GAMEOVER_ADSSCENE;
	}

	/// <summary>
	/// After one second goRate opens the link and unlocks the buttons again; the state stays WAIT.
	/// </summary>
	public void rate()
	{
		if(AppDefine.DEBUG_LOG) Debug.Log("rate()");
		allButtonEnabled(false);
		rateButton.GetComponentInChildren<Animator>().Play("ButtonPress");
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_button");
		Invoke("goRate", 1);
	}

	private void goRate()
	{
		Application.OpenURL("http://studio.example/ihm/");
		allButtonEnabled(true);
	}

	public void otherapps()
	{
		if(AppDefine.DEBUG_LOG) Debug.Log("otherapps()");
		allButtonEnabled(false);
		appButton.GetComponentInChildren<Animator>().Play("ButtonPress");
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_button");
		Invoke("goApps", 1);
	}

	private void goApps()
	{
		Application.OpenURL("http://studio.example/app/");
		allButtonEnabled(true);
	}

	public void tweet()
	{
		if(AppDefine.DEBUG_LOG) Debug.Log("tweet()");
		allButtonEnabled(false);
		tweetButton.GetComponentInChildren<Animator>().Play("ButtonPress");
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_button");
		Invoke("goTweet", 1);
	}

	/// <summary>
	/// Builds the same file name that TakeScreenshot saved, under persistentDataPath, so sharing
	/// assumes that capture at tick 20 has already run.
	/// </summary>
	private void goTweet()
	{
		allButtonEnabled(true);

		string path = Application.persistentDataPath + "/" + "image" + deadNumber + ".png";
		SocialConnector.Share(gameOverText.text + " #inhermind ", "http://studio.example/ihm/", path);
	}

	private IEnumerator TakeScreenshot()
	{
		if(AppDefine.DEBUG_LOG) Debug.Log("TakeScreenshot()");
		yield return new WaitForEndOfFrame();
		Application.CaptureScreenshot("image" + deadNumber + ".png");
	}

	/// <summary>
	/// When showing, the continue button image appears only if deadNumber is above 6 or any of
	/// getAlbums[5] to getAlbums[27] is nonzero. For example, deadNumber 3 with only entries 0 to 4
	/// collected gives a sum of 0, so the image stays hidden from Start.
	/// </summary>
	private void allButtonDisplay(bool flag)
	{
		retryButton.GetComponentInChildren<Image>().enabled = flag;
		if(!flag) {
			continueButton.GetComponentInChildren<Image>().enabled = flag;
		} else if(deadNumber > 6) {
			continueButton.GetComponentInChildren<Image>().enabled = flag;
		} else {
			int sum = 0;
			for(int i=5; i<28; i++) {
				sum += AppDefine.getAlbums[i];
			}
			if(sum > 0) {
				continueButton.GetComponentInChildren<Image>().enabled = flag;
			}
		}
		appButton.GetComponentInChildren<Image>().enabled = flag;
		rateButton.GetComponentInChildren<Image>().enabled = flag;
		tweetButton.GetComponentInChildren<Image>().enabled = flag;
		lifeButtonImage.gameObject.SetActive(flag);
	}

	/// <summary>
	/// Toggles only the Button components, not their images, and does not touch the five scene
	/// buttons.
	/// </summary>
	private void allButtonEnabled(bool flag)
	{
		retryButton.enabled = flag;
		continueButton.enabled = flag;
		appButton.enabled = flag;
		rateButton.enabled = flag;
		tweetButton.enabled = flag;
		lifeButton.enabled = flag;
	}

	/// <summary>
	/// Maps getAlbums[i] to the child "icon(i+1)", so getAlbums[4] == 1 shows icon5 and a 0 hides
	/// it.
	/// </summary>
	private	void setLifeButtons()
	{
		for(int i=0; i<28; i++) {
			if(AppDefine.getAlbums[i] == 0) {
				lifeButtonImage.transform.FindChild("icon" + (i+1)).gameObject.SetActive(false);
			}
			else {
				lifeButtonImage.transform.FindChild("icon" + (i+1)).gameObject.SetActive(true);
			}
		}
	}

	public	void achieveButtonDown()
	{
		if(sceneRetryZoom)	return;

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_button");

		if(!achieveButtonZoom) {
			lifeButtonImage.GetComponent<Animator>().Play("AchieveZoom");
			achieveButtonZoom = true;
		}
		else {
			lifeButtonImage.GetComponent<Animator>().Play("AchieveBack");
			achieveButtonZoom = false;
		}
	}

	/// <summary>
	/// Must only run with deadNumber of at least 1, because it indexes deadNumber-1. For deadNumber
	/// 7 it marks getAlbums[6] and loads the sprite achieves_6. The data is saved before the
	/// animation starts.
	/// </summary>
	private	void getAchieve()
	{
		if(AppDefine.getAlbums[deadNumber-1] == 0) {
			newelyFlag = true;
		}
		else {
			newelyFlag = false;
		}

		AppDefine.getAlbums[deadNumber-1] = 1;
		AppDefine.saveData();

		getIconImage.GetComponent<Image>().sprite = GetSprite("Images/achieves", "achieves_" + (deadNumber - 1) );
		StartCoroutine( achieveMove() );
	}

	/// <summary>
	/// Loads every sprite at the Resources path and returns the first whose name matches exactly,
	/// or null if none matches.
	/// </summary>
	public Sprite GetSprite (string fileName, string spriteName)
	{
		//ファイル名からスプライトのリストを読み込み
		Sprite[] sprites = Resources.LoadAll<Sprite>(fileName);
		return System.Array.Find (sprites, (sprite) => sprite.name.Equals(spriteName));
	}

	/// <summary>
	/// Shows the icon for 3 seconds. For a new entry it then sets AchieveMove to fly the icon to
	/// the position of "icon deadNumber" at 0.4 scale over 1 second and waits for that flight; for
	/// a repeat entry it simply hides the icon. setLifeButtons runs only afterwards, so the target
	/// icon appears once the flight ends.
	/// </summary>
	private IEnumerator achieveMove()
	{
		if(newelyFlag)	SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_change");

		getIconImage.enabled = true;
		yield return new WaitForSeconds( 3.0f );

		if(newelyFlag) {
			AchieveMove achieveMoveScript = getIconImage.GetComponent<AchieveMove>();
			achieveMoveScript.transTo = lifeButtonImage.transform.FindChild("icon" + deadNumber).gameObject.transform.position;
			achieveMoveScript.scaleTo = new Vector3(0.4f, 0.4f, 1f);
			achieveMoveScript.duration = 1;
			achieveMoveScript.flgDestroy = true;
			yield return new WaitForSeconds( 1.0f );
		}
		else {
			getIconImage.enabled = false;
		}

		setLifeButtons();
		lifeButton.enabled = true;
	}

	private	void sceneButtonDisp(bool flag)
	{
		scene1Button.GetComponentInChildren<Image>().enabled = flag;
		scene2Button.GetComponentInChildren<Image>().enabled = flag;
		scene3Button.GetComponentInChildren<Image>().enabled = flag;
		scene4Button.GetComponentInChildren<Image>().enabled = flag;
		scene5Button.GetComponentInChildren<Image>().enabled = flag;
	}

	/// <summary>
	/// Moves the button 13.5 units in x and 7 units in y per frame. Going out, it takes 10 frames
	/// to reach base y + 70 (10 × 7), which is also base x + 135 (10 × 13.5). The final assignment
	/// snaps to the exact target in case of overshoot, and the return trip mirrors this until y is
	/// at or below the base.
	/// </summary>
	private	IEnumerator retryButtonMove(bool flag)
	{
		if(flag) {
			while(continueButton.GetComponent<RectTransform>().localPosition.y < sceneRetryButtonPos.y + 70) {
				continueButton.GetComponent<RectTransform>().localPosition = new Vector3(continueButton.GetComponent<RectTransform>().localPosition.x + 13.5f, continueButton.GetComponent<RectTransform>().localPosition.y + 7, continueButton.GetComponent<RectTransform>().localPosition.z);
				yield return new WaitForEndOfFrame();
				if(AppDefine.DEBUG_LOG) Debug.Log("continueButton.GetComponent<RectTransform>().localPosition=" + continueButton.GetComponent<RectTransform>().localPosition);
			}
			continueButton.GetComponent<RectTransform>().localPosition = new Vector3(sceneRetryButtonPos.x + 135, sceneRetryButtonPos.y + 70, continueButton.GetComponent<RectTransform>().localPosition.z);
		}
		else {
			while(continueButton.GetComponent<RectTransform>().localPosition.y > sceneRetryButtonPos.y) {
				continueButton.GetComponent<RectTransform>().localPosition = new Vector3(continueButton.GetComponent<RectTransform>().localPosition.x - 13.5f, continueButton.GetComponent<RectTransform>().localPosition.y - 7, continueButton.GetComponent<RectTransform>().localPosition.z);
				yield return new WaitForEndOfFrame();
				if(AppDefine.DEBUG_LOG) Debug.Log("continueButton.GetComponent<RectTransform>().localPosition=" + continueButton.GetComponent<RectTransform>().localPosition);
			}
			continueButton.GetComponent<RectTransform>().localPosition = new Vector3(sceneRetryButtonPos.x, sceneRetryButtonPos.y, continueButton.GetComponent<RectTransform>().localPosition.z);
		}
	}

}
