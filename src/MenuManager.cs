/*
 * Runs the dice game's main menu: it picks up saved state, fits the layout to the screen height,
 * and plays the fade and slide transitions for the Settings, Statistics and Rules panels. Awake
 * checks for a save before Start builds the scene, so the tutorial and banner flags are set before
 * the layout reads them. One animIsDone flag keeps any two transitions from overlapping: each
 * Open/Close method clears it and its coroutine sets it again when the animation ends. LaunchGame
 * writes the chosen mode and player profiles into StaticData, fades to black and loads the Board
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using System;

public class MenuManager : MonoBehaviour {

	public Canvas canvas;
	public GameObject TitleContainer;
	public GameObject DiceContainer;
	public GameObject GameModeContainer;
	public GameObject OptionContainer;
	public GameObject WelcomeBody;
	public GameObject AdBanner;

	// Settings container
	public GameObject SettingsContainer;
	public GameObject SettingsBG;
	public GameObject SettingsBody;

	// Stat container
	public GameObject StatContainer;
	public GameObject StatBG;
	public GameObject StatBody;

	// Rules container
	public GameObject RulesContainer;
	public GameObject RulesBG;
	public GameObject RulesBody;




	// FX
	public GameObject BlackBG;
	/// <summary>
	/// Easing curves handed to StaticMove: the first for panels sliding in, the second for panels
	/// leaving.
	/// </summary>
	public AnimationCurve MoveWithBounce;
	public AnimationCurve LeaveWithBounce;
	/// <summary>
	/// Cached from WelcomeBody's children by index, so they depend on the hierarchy order: child 1
	/// is the button body and child 0 holds the Text.
	/// </summary>
	private GameObject tutoButtonBody;
	private Text tutoText;
	private bool paused;
	/// <summary>
	/// Transition lock shared by every Open/Close handler and by LaunchGame; while it is false,
	/// button presses are ignored.
	/// </summary>
	private bool animIsDone = true;


	// Use this for initialization
	void Awake()
	{
		// gameHasStarted is set by LaunchStartAnimation, so the save check runs only on the first
		// load of the menu, not when returning from a game.
		if(!StaticData.gameHasStarted) {
			CheckSaveGamesFromServer();

		}
	}

	void Start()
	{
		// BuildScene must come before the start animation, because it measures the canvas and sets
		// the scale the visible elements use.
		StaticLangage.SetTexts("English");
		BuildScene();
		LaunchStartAnimation();
		if (Analytics.instance != null)
		{
			Analytics.instance.GA("menu", string.Empty, string.Empty, 0);
		}
	}


	private void BuildScene()
	{
		// SizePositionSet reads this height, so it has to be stored first.
		StaticData.screenHeight = canvas.GetComponent<RectTransform>().sizeDelta.y;
		tutoButtonBody = WelcomeBody.transform.GetChild(1).gameObject;
		tutoText = WelcomeBody.transform.GetChild(0).GetComponent<Text>();
		SizePositionSet();
	}


	private void SizePositionSet()
	{
		// Reference layout height. The code aims to bring the ratio 400 / usable screen height
		// into the band [0.55, 0.6) by scaling and shifting in 0.05 steps.
		float height = 400f;
		float heightScreen = StaticData.screenHeight;
		Vector2 posDice = DiceContainer.GetComponent<RectTransform>().anchoredPosition;
		Vector2 posTitle = GameModeContainer.GetComponent<RectTransform>().anchoredPosition;
		Vector2 posOption = OptionContainer.GetComponent<RectTransform>().anchoredPosition;

		// The banner takes space from the usable height. The mode and option blocks move up 30 to
		// clear it.
		if (StaticData.bannerLoaded)
		{
			heightScreen -= StaticData.bannerHeight;
			posTitle.y += 30f;
			posOption.y += 30f;
		}

		float ratio = height / heightScreen;
		float scale = 1f;

		// Inside the band, scale stays 1 and the positions are left as they are.
		if (ratio < 0.55f || ratio >= 0.6f)
		{
			float stepScale;
			float stepDice;
			float stepTitle;
			if (ratio < 0.55f)
			{
				stepScale = 0.05f;
				stepDice = -15f;
				stepTitle = 10f;
				// Example: a screen height near 952 gives a ratio near 0.42. Three steps (0.47,
				// 0.52, 0.57) give scale 1.15, move the dice down 45 and move the mode block up
				// 30.
				while (ratio < 0.55f)
				{
					scale += stepScale;
					posDice.y += stepDice;
					posTitle.y += stepTitle;
					ratio += 0.05f;
				}
			}
			else if (ratio >= 0.6f)
			{
				stepScale = -0.045f;
				stepDice = 10.5f;
				stepTitle = -15.5f;
				float stepOption = -8f;
				// With a banner, the title and options move down less on each step.
				if (StaticData.bannerLoaded)
				{
					stepTitle = -7f;
					stepOption = -1;
				}
				// Example: a screen height of 640 gives a ratio of 0.625. One step brings it to
				// 0.575, with scale 0.955, dice +10.5, title -15.5 and options -8.
				while (ratio >= 0.6f)
				{
					scale += stepScale;
					posDice.y += stepDice;
					posTitle.y += stepTitle;
					posOption.y += stepOption;
					ratio -= 0.05f;
				}
			}
		}

		Vector3 scaleVector = new Vector3(scale, scale, 1f);
		TitleContainer.GetComponent<RectTransform>().localScale = scaleVector;
		DiceContainer.GetComponent<RectTransform>().localScale = scaleVector;
		DiceContainer.GetComponent<RectTransform>().anchoredPosition = posDice;

		// In tutorial mode the welcome panel takes the position computed for the mode block.
		// Otherwise the menu blocks and the three panel bodies get the scale.
		if (StaticData.showTutorial)
		{
			WelcomeBody.GetComponent<RectTransform>().localScale = scaleVector;
			WelcomeBody.GetComponent<RectTransform>().anchoredPosition = posTitle;
		}
		else
		{
			GameModeContainer.GetComponent<RectTransform>().localScale = scaleVector;
			OptionContainer.GetComponent<RectTransform>().localScale = scaleVector;
			SettingsBody.GetComponent<RectTransform>().localScale = scaleVector;
			StatBody.GetComponent<RectTransform>().localScale = scaleVector;
			RulesBody.GetComponent<RectTransform>().localScale = scaleVector;
			GameModeContainer.GetComponent<RectTransform>().anchoredPosition = posTitle;
			OptionContainer.GetComponent<RectTransform>().anchoredPosition = posOption;
		}
	}



	/// <summary>
	/// A save found by SaveManager.Load switches the menu to the welcome panel and hides the mode
	/// and option blocks. With no save, only bannerLoaded is set, which changes the layout in
	/// SizePositionSet.
	/// </summary>
	private void CheckSaveGamesFromServer()
	{
		{
			bool thereIsSaveGame = SaveManager.Load();
			if (thereIsSaveGame)
			{
				StaticData.showTutorial = true;
				GameModeContainer.SetActive(false);
				OptionContainer.SetActive(false);
				WelcomeBody.SetActive(true);
			}
			else
			{
				StaticData.bannerLoaded = true;
			}
		}
	}

	private IEnumerator HideFirstLaunchContainer()
	{
		// The shrink runs in parallel. The waits that follow let it finish before the panel is
		// deactivated and input is allowed again.
		StartCoroutine(StaticMove.ChangeUIObjectScale(WelcomeBody, 0f, LeaveWithBounce, 0.5f, false));
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.3f);
		WelcomeBody.SetActive(false);
		paused = false;
	}




	private void LaunchStartAnimation()
	{
		StaticData.gameHasStarted = true;
		BlackBG.SetActive(true);
		// Fades the black overlay out over 0.8 s to reveal the menu.
		StartCoroutine(StaticMove.ChangeUIObjectOpacity(BlackBG, false, 0f, 0.8f));
	}


	/*
		0 : training
		1 : tutorial
		2 : online
	*/
	public void LaunchGame(int mode)
	{
		// paused is cleared only by HideFirstLaunchContainer, so it blocks game launches until the
		// welcome panel has been dismissed.
		if (!animIsDone || paused)
		{
			return;
		}
		if (mode == 0)
		{
			StaticData.numberOfPlayers = 1;
			StaticData.playerProfil = new int[1];
			StaticData.gameMode = "training";
		}
		else if (mode == 1)
		{
			StaticData.numberOfPlayers = 2;
			StaticData.playerProfil = new int[2];
			StaticData.gameMode = "tutorial";
		}
		else if (mode == 2)
		{
			StaticData.numberOfPlayers = 2;
			// Random.Range with ints excludes the upper bound, so the opponent profile is 2, 3 or
			// 4. Player 0 keeps profile 0.
			int randomAI = UnityEngine.Random.Range(2, 5);
			StaticData.playerProfil = new int[2]
			{
				0,
				randomAI
			};
			StaticData.gameMode = "online";
		}
		// Nothing sets this back to true, so every button stays inert until the Board scene
		// replaces the menu. A mode other than 0–2 still loads the board with whatever StaticData
		// already holds.
		animIsDone = false;
		StartCoroutine(LaunchLoadSceneAnimation());
		PlaySound("pop");
	}

	private IEnumerator LaunchLoadSceneAnimation()
	{
		// The overlay fades to fully opaque in 0.5 s, and the scene loads only after the wait, so
		// the switch happens behind black.
		StartCoroutine(StaticMove.ChangeUIObjectOpacity(BlackBG, true, 1f, 0.5f));
		yield return new WaitForSeconds(0.5f);
		// Flags to the Board scene that it was entered from this menu.
		StaticData.fromMenu = true;
		SceneManager.LoadScene("Board");
	}



	public void OpenSettingsScreen()
	{
		if (!animIsDone)
		{
			return;
		}
		animIsDone = false;
		StartCoroutine(DisplaySettingsScreen());
		PlaySound("open");
	}

	/// <summary>
	/// Every panel opens the same way: place the body off-screen at x = 600, activate it, then fade
	/// its background to 0.3 while the body slides to x = 0 over 0.6 s.
	/// </summary>
	private IEnumerator DisplaySettingsScreen()
	{
		yield return new WaitForSeconds(0.05f);
		SettingsBody.GetComponent<RectTransform>().anchoredPosition = new Vector2(600f, 70f);
		SettingsContainer.SetActive(true);
		float delay = 0.6f;
		StartCoroutine(StaticMove.ChangeUIObjectOpacity(SettingsBG, true, 0.3f, delay));
		StartCoroutine(StaticMove.MoveUIObjectFromAToB(SettingsBody, new Vector2(0f, 70f), MoveWithBounce, delay));
		yield return new WaitForSeconds(delay);
		animIsDone = true;
	}

	public void CloseSettingsScreen()
	{
		if (!animIsDone)
		{
			return;
		}
		animIsDone = false;
		StartCoroutine(HideSettingsScreen());
		PlaySound("close");
	}

	/// <summary>
	/// Closing slides the body out to x = -600 and fades the background to 0. The next open resets
	/// the body to x = 600, so it always enters from the right.
	/// </summary>
	private IEnumerator HideSettingsScreen()
	{
		float delay = 0.6f;
		StartCoroutine(StaticMove.ChangeUIObjectOpacity(SettingsBG, false, 0f, delay));
		StartCoroutine(StaticMove.MoveUIObjectFromAToB(SettingsBody, new Vector2(-600f, 70f), LeaveWithBounce, delay));
		yield return new WaitForSeconds(delay);
		animIsDone = true;
	}


	public void OpenStatScreen()
	{
		if (!animIsDone)
		{
			return;
		}
		animIsDone = false;
		// Statistics are filled in before the panel is activated and animated in.
		StatContainer.GetComponent<StatisticsManager>().PrepareStatisticScreen();
		StartCoroutine(DisplayStatScreen());
		PlaySound("open");
	}

	private IEnumerator DisplayStatScreen()
	{
		yield return new WaitForSeconds(0.05f);
		StatBody.GetComponent<RectTransform>().anchoredPosition = new Vector2(600f, 30f);
		StatContainer.SetActive(true);
		float delay = 0.6f;
		StartCoroutine(StaticMove.ChangeUIObjectOpacity(StatBG, true, 0.3f, delay));
		StartCoroutine(StaticMove.MoveUIObjectFromAToB(StatBody, new Vector2(0f, 30f), MoveWithBounce, delay));
		yield return new WaitForSeconds(delay);
		animIsDone = true;
	}

	public void CloseStatScreen()
	{
		if (!animIsDone)
		{
			return;
		}
		animIsDone = false;
		StartCoroutine(HideStatScreen());
		PlaySound("close");
	}

	private IEnumerator HideStatScreen()
	{
		float delay = 0.6f;
		StartCoroutine(StaticMove.ChangeUIObjectOpacity(StatBG, false, 0f, delay));
		StartCoroutine(StaticMove.MoveUIObjectFromAToB(StatBody, new Vector2(-600f, 30f), LeaveWithBounce, delay));
		yield return new WaitForSeconds(delay);
		animIsDone = true;
	}


	// Rules
	public void OpenRulesScreen()
	{
		if (!animIsDone)
		{
			return;
		}
		animIsDone = false;
		StartCoroutine(DisplayRulesScreen());
		PlaySound("open");
	}

	private IEnumerator DisplayRulesScreen()
	{
		yield return new WaitForSeconds(0.05f);
		RulesBody.GetComponent<RectTransform>().anchoredPosition = new Vector2(600f, 0f);
		RulesContainer.SetActive(true);
		float delay = 0.6f;
		StartCoroutine(StaticMove.ChangeUIObjectOpacity(RulesBG, true, 0.3f, delay));
		StartCoroutine(StaticMove.MoveUIObjectFromAToB(RulesBody, Vector2.zero, MoveWithBounce, delay));
		yield return new WaitForSeconds(delay);
		animIsDone = true;
	}

	public void CloseRulesScreen()
	{
		if (!animIsDone)
		{
			return;
		}
		animIsDone = false;
		StartCoroutine(HideRulesScreen());
		PlaySound("close");
	}

	private IEnumerator HideRulesScreen()
	{
		float delay = 0.6f;
		StartCoroutine(StaticMove.ChangeUIObjectOpacity(RulesBG, false, 0f, delay));
		StartCoroutine(StaticMove.MoveUIObjectFromAToB(RulesBody, new Vector2(-600f, 0f), LeaveWithBounce, delay));
		yield return new WaitForSeconds(delay);
		animIsDone = true;
	}


	/// <summary>
	/// Does nothing when no SoundManager instance exists, so the menu can run without one.
	/// </summary>
	public void PlaySound(string sound)
	{
		if (SoundManager.instance == null)
		{
			return;
		}
		SoundManager.instance.PlaySound(sound, 1f);
	}
}
