/*
 * Runs one board game of a dice-scoring game for one or two players. Start fixes the player names
 * and profiles and builds the score chart from prefabs. It then scales the layout to the canvas
 * height and starts the first turn. A human turn goes from RollButtonPressed, which rolls through
 * the current PlayerManager and shows the potential score of each open figure, to
 * ShowScoreForThisFigure and PlayButtonPressed, which hands the chosen figure to the
 * PlayerManager. The public UpdateBoardDisplay then runs the score animations, and these end in
 * GoToTheNextStep, which picks the next player. The shared flags paused, figureSelected,
 * currentPlayerId and isAnim, together with StaticData, coordinate the many coroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene-level controller. The public objects are wired in the Inspector, and much of the code
/// reaches their parts by GetChild index, so reordering children in the scene changes what these
/// fields point at.
/// </summary>
public class GameManager : MonoBehaviour {
  /// <summary>
  /// cs carries the ScreenManager, and its RectTransform height is the canvas height that
  /// SizePositionSet scales everything against.
  /// </summary>
  public Canvas cs;
  /// <summary>
  /// ct is read only for its TutorialManager, and only when the tutorial is on.
  /// </summary>
  public Canvas ct;
  /// <summary>
  /// Used to convert UI positions to world points and back when placing particle bursts.
  /// </summary>
  public Camera cam;

  public GameObject TopMenuContainer;
  public GameObject TopMenuHomeButton;
  public GameObject TopMenuOptionButton;
  public GameObject ChartController;

  public GameObject DiceController;
  public GameObject ActionController;
  public GameObject ParticlesController;

  public GameObject YahtzeeAnimationContainer;
  public GameObject InfoPlayerController;

  public GameObject RollContainer;
  public GameObject RollBody;
  public GameObject RollButton;

  public GameObject PlayContainer;
  public GameObject PlayBody;
  public GameObject PlayButton;

  public GameObject ScoreContainer;

  public GameObject TitlePlayerContainer;
  public GameObject MinorChartContainer;
  public GameObject MinorChartBody;
  public GameObject MajorChartBody;
  public GameObject MajorChartContainer;
  public GameObject BonusContainer;
  public GameObject BonusBody;

  public GameObject OpponentDiceContainer;
  public GameObject OpponentDiceBody;
  public GameObject WaitingContainer;
  public GameObject WaitingBG;
  public GameObject WaitingBody;

  public GameObject particleEmitterCustom;

  /// <summary>
  /// FigureContainer has one slot per figure (totalFigures in all). FigurePlayerPrefab is indexed
  /// by numberOfPlayers - 1, so it holds one row prefab per player count.
  /// </summary>
  public GameObject[] FigureContainer;
  public GameObject[] FigurePlayerPrefab;

  public Text rollCounterText;

  public AnimationCurve MoveWithBounce;
  public AnimationCurve LeaveWithBounce;
  public AnimationCurve ScaleYahtzee;
  public AnimationCurve Bounce;
  public AnimationCurve IncreaseRegular;

  public YaztyAnim yatzyAnim;

  /// <summary>
  /// One manager per player, indexed by player id, built by PlayerProfilSet from
  /// StaticData.playerProfil.
  /// </summary>
  [HideInInspector] public PlayerManager[] PMs;

  /// <summary>
  /// Set true at the start of each human turn. While it stays true, figure clicks are ignored and
  /// the next roll shows the Play button.
  /// </summary>
  [HideInInspector] public bool firstRoll = true;
  /// <summary>
  /// -1 means no figure is picked; otherwise it is a figure index into the current player's row of
  /// the chart.
  /// </summary>
  [HideInInspector] public int figureSelected = -1;
  /// <summary>
  /// Grows by one each time the turn wraps back to player 0. The game ends when it equals
  /// totalFigures.
  /// </summary>
  [HideInInspector] public int numberOfRoundsDone = 0;

  /// <summary>
  /// Starts true so that rolls are ignored until GameStart, the tutorial or NextPlayerToPlay clears
  /// it.
  /// </summary>
  [HideInInspector] public bool paused = true;
  /// <summary>
  /// When true, the minor score count-up runs even with the bonus already won, the total count-up
  /// starts bonusReward lower, and DisplayMinorBonus shows the bonus and clears the flag.
  /// </summary>
  [HideInInspector] public bool showMinorBonus = false;

  /// <summary>
  /// Field initializers read StaticData when the component is created. SetPlayerInfo may still
  /// overwrite numberOfPlayers for tutorial games before anything is built.
  /// </summary>
  int totalFigures = StaticData.numberOfMinorFigures + StaticData.numberOfMajorFigures;
  int numberOfPlayers = StaticData.numberOfPlayers;
  private DiceManager diceManager;
  private ScreenManager screenManager;
  private TutorialManager tutoManager;
  private GameObject ScoreBody;
  private GameObject TitlePlayerBody;
  private GameObject BonusPlayerBody;
  private GameObject DiceBody;
  private GameObject YahtzeeAnimationLetterBody;
  private GameObject YahtzeeAnimationParticleBody;
  private GameObject InfoPlayerBody;
  private GameObject WaitingImage;
  private GameObject WaitingText;
  private GameObject Tuto1Button;
  private GameObject Tuto2Button;

  //Current Player Parts
  private GameObject[] ScorePlayerBody;
  private GameObject[] ScorePlayerBG;
  private GameObject[] TitlePlayer;
  private GameObject[] ScoreFigurePlayerContainer;
  private GameObject[] YahtzeeFigureContainer;
  private GameObject[] ScorePlayerBonusBody;
  private GameObject[] BonusPlayerImage;
  private GameObject[] ParticlesBody;
  private GameObject[] OpponentDice;
  private GameObject[] PlayerTimer;
  /// <summary>
  /// These jagged arrays are indexed [player][figure], with each player's cell taken from the same
  /// per-figure row instance.
  /// </summary>
  private GameObject[][] ScoreFigurePlayerBody;
  private GameObject[][] ScoreFigurePlayerButton;
  private GameObject[][] ScoreFigurePlayerShadow;
  private GameObject[][] ScoreFigurePlayerCircle;
  /// <summary>
  /// The circle that marks the last figure played by the tracked player; the next
  /// UpdateBoardDisplay shrinks it away.
  /// </summary>
  private GameObject LastFigurePlayed;
  private Text[][] scoreFigurePlayerText;
  private Text[] scorePlayerText;
  private Text[] scorePlayerBonusText;

  //Colors
  private Color greenTimeColor;
  private Color redTimeColor;
  private Color blueColor;
  private Color blueColorDone;
  private Color blueColorTextPotential;
  //Others
  private int previousPlayer = -1;
  private int currentPlayerId = 0;
  /// <summary>
  /// Accumulates over the whole scene in Update. A batch test run adds it to StaticData.testTimer
  /// before reloading.
  /// </summary>
  private float timer;
  /// <summary>
  /// Seconds left on the online turn countdown.
  /// </summary>
  private int playerTimer;
  /// <summary>
  /// True from UpdateBoardDisplay until the total score count-up finishes; EndOfGame waits on it
  /// before showing results.
  /// </summary>
  private bool isAnim = false;
  /// <summary>
  /// Keeps the online countdown loop alive. UpdateBoardDisplay clears it when a figure is scored,
  /// and the countdown clears it on timeout.
  /// </summary>
  private bool playerIsPlaying = false;

  private Dictionary<GameObject, ParticleEmitterCustom> particleEmitters = new Dictionary<GameObject, ParticleEmitterCustom>();
  //TUTORIAL
  private bool isTutorial = false;

  /// <summary>
  /// Order matters: SetPlayerInfo must run before BuildScene because building reads
  /// numberOfPlayers, playerNames and playerProfil. Online games build only after the random wait
  /// in WaitToBuildScene.
  /// </summary>
  private void Start() {
    isTutorial = StaticData.showTutorial;
    screenManager = cs.GetComponent<ScreenManager>();
    if (isTutorial) {
      tutoManager = ct.GetComponent<TutorialManager>();
    }
    SetPlayerInfo();
    if (StaticData.gameMode == "online") {
      StartCoroutine(WaitToBuildScene());
    } else {
      BuildScene();
    }

    if (AdManager.instance) {
      // Tutorial steps past the first skip the analytics event and the interstitial request.
      if (isTutorial && StaticData.tutorialStep > 1) {
        return;
      }
      Analytics.instance.GA(StaticData.gameMode, string.Empty, string.Empty, 0);
      AdManager.instance.RequestEndGameInterstitial();
    }
  }

  private void Update() {
    timer += Time.deltaTime;
  }

  /// <summary>
  /// Online countdown from 60. The timer pops in after one second, then loses a second per tick
  /// while playerIsPlaying holds. The decrement comes before the display, so the first value shown
  /// after 60 is 59. From 14 down each tick turns the badge red and beeps; at 0 the game pauses,
  /// the lost-time screen opens and the loop stops after its last one-second wait.
  /// </summary>
  IEnumerator LaunchPlayerTimer(int player) {
    playerTimer = 60;
    PlayerTimer[currentPlayerId].GetComponentInChildren<Text>().text = "60";
    PlayerTimer[currentPlayerId].GetComponentInChildren<Image>().color = greenTimeColor;
    yield return new WaitForSeconds(1);
    PlayerTimer[player].GetComponent<RectTransform>().localScale = Vector3.zero;
    PlayerTimer[currentPlayerId].SetActive(true);
    StartCoroutine(StaticMove.ChangeUIObjectScale(PlayerTimer[player], 1, MoveWithBounce, 0.5f));
    yield return new WaitForSeconds(0.5f);
    while (playerIsPlaying) {
      playerTimer--;
      PlayerTimer[player].GetComponentInChildren<Text>().text = playerTimer.ToString();
      if (playerTimer == 0) {
        paused = true;
        screenManager.OpenLostTimeScreen();
        playerIsPlaying = false;
      }
      if (playerTimer < 15) {
        PlayerTimer[player].GetComponentInChildren<Image>().color = redTimeColor;
        PlaySound("bip", 0.2f);
      }
      yield return new WaitForSeconds(1);
    }
  }

  /// <summary>
  /// From the menu, slot 0 gets the device owner's name. In a two-player game a second profile of 0
  /// (another person on this device) replaces both names with generic ones; otherwise the opponent
  /// gets "Player" plus an integer in [31, 12222), the upper bound excluded for int Random.Range.
  /// Without the menu the tutorial is set up in English: step 5 plays solo, every other step is a
  /// two-player game in "tutorial" mode with all-zero profiles, so both seats are device players.
  /// </summary>
  private void SetPlayerInfo() {
    if (StaticData.fromMenu) {
      StaticData.playerNames = new string[numberOfPlayers];
      StaticData.playerNames[0] = StaticData.myName;
      if (numberOfPlayers == 2) {
        if (StaticData.playerProfil[1] == 0) {
          StaticData.playerNames = new string[] {"Player 1", "Player 2"};
        } else {
          int r = Random.Range(31, 12222);
          StaticData.playerNames[1] = "Player" + r;
        }
      }
    } else {
      StaticLangage.SetTexts("English");
      if (StaticData.tutorialStep == 0) {
        numberOfPlayers = 2;
        StaticData.numberOfPlayers = numberOfPlayers;
        StaticData.playerProfil = new int[2];
        StaticData.playerNames = new string[] {"Player 1", "Player 2"};
        StaticData.gameMode = "tutorial";
      } else if (StaticData.tutorialStep == 5)
        {
        numberOfPlayers = 1;
        StaticData.numberOfPlayers = numberOfPlayers;
        StaticData.playerProfil = new int[1];
        StaticData.playerNames = new string[] {"You"};
      }
      else {
        numberOfPlayers = 2;
        StaticData.numberOfPlayers = numberOfPlayers;
        StaticData.playerProfil = new int[2];
        StaticData.playerNames = new string[] {"Player 1", "Player 2"};
        StaticData.gameMode = "tutorial";
      }
    }
  }

  /// <summary>
  /// Shows the online screen for a random 2 to 8 seconds, kept paused, before building the board.
  /// </summary>
  private IEnumerator WaitToBuildScene() {
    paused = true;
    float wait = Random.Range(2f, 8f);
    screenManager.OpenOnlineScreen(wait);
    yield return new WaitForSeconds(wait);
    BuildScene();
  }

  /// <summary>
  /// InitializeGameManager must come first: BuildSpecificElements and SizePositionSet read the
  /// arrays it fills, and DisplayPlayerStartInfo reads PMs from PlayerProfilSet. In the tutorial,
  /// control passes to the TutorialManager instead of GameStart.
  /// </summary>
  private void BuildScene() {
    InitializeGameManager();
    PlayerProfilSet();
    BuildSpecificElements();

    diceManager = DiceController.GetComponent<DiceManager>();
    diceManager.InitializeDiceManager();

    SizePositionSet();
    DisplayPlayerStartInfo();
    if (isTutorial) {
      tutoManager.ManageTutorial(false);
    } else {
      StartCoroutine(GameStart());
    }
  }

  /// <summary>
  /// Profiles: 0 is a person on this device, 1 a player with no device control, 2–4 the three
  /// AI kinds, which load the probability tables first, and 5 the random opponent. Any other value
  /// leaves its entry null.
  /// </summary>
  private void PlayerProfilSet() {
    // Any profile value outside 0 to 5 leaves its PMs entry null.
    PMs = new PlayerManager[numberOfPlayers];
    for (int i = 0; i < numberOfPlayers; i++) {
      if (StaticData.playerProfil[i] == 0) {
        PMs[i] = new PlayerManager();
        PMs[i].isDevicePlayer = true;
      } else if (StaticData.playerProfil[i] == 1) {
        PMs[i] = new PlayerManager();
      } else if (StaticData.playerProfil[i] == 2) {
        PMs[i] = new PlayerManager_WiseAI();
        StaticProbs.SetProbs();
      } else if (StaticData.playerProfil[i] == 3) {
        PMs[i] = new PlayerManager_AggressiveAI();
        StaticProbs.SetProbs();
      } else if (StaticData.playerProfil[i] == 4) {
        PMs[i] = new PlayerManager_ProtectiveAI();
        StaticProbs.SetProbs();
      } else if (StaticData.playerProfil[i] == 5) {
        PMs[i] = new PlayerManager_BasicAI();
      }
    }
  }

  /// <summary>
  /// Each container holds one child layout per player count, so child numberOfPlayers - 1 is
  /// activated. One row prefab is instantiated per figure. Child i of each row is player i's cell,
  /// whose child 0 is the clickable square and child 1 the selection shadow. Child 2 of the row
  /// holds the per-player markers shown for a yahtzee score.
  /// </summary>
  private void InitializeGameManager() {
    ScoreBody = ScoreContainer.transform.GetChild(numberOfPlayers - 1).gameObject;
    ScoreBody.SetActive(true);
    ScorePlayerBody = new GameObject [numberOfPlayers];
    ScorePlayerBG = new GameObject [numberOfPlayers];

    TitlePlayerBody = TitlePlayerContainer.transform.GetChild(numberOfPlayers - 1).gameObject;
    TitlePlayerBody.SetActive(true);
    DiceBody = DiceController.transform.GetChild(1).gameObject;
    ScoreFigurePlayerContainer = new GameObject[totalFigures];
    ScoreFigurePlayerBody = new GameObject[numberOfPlayers][];
    ScoreFigurePlayerButton = new GameObject[numberOfPlayers][];
    ScoreFigurePlayerShadow = new GameObject[numberOfPlayers][];
    scoreFigurePlayerText = new Text[numberOfPlayers][];
    YahtzeeFigureContainer = new GameObject[totalFigures];

    BonusPlayerBody = BonusBody.transform.GetChild(numberOfPlayers - 1).gameObject;
    BonusPlayerBody.SetActive(true);
    ScorePlayerBonusBody = new GameObject[numberOfPlayers];
    scorePlayerBonusText = new Text[numberOfPlayers];
    BonusPlayerImage = new GameObject[numberOfPlayers];

    scorePlayerText = new Text [numberOfPlayers];
    // Emitter 0 (20 particles) bursts on a scored figure, emitter 1 (30 particles) on the minor
    // bonus.
    ParticlesBody = new GameObject[2];
    ParticlesBody[0] = ParticlesController.transform.GetChild(0).gameObject;
    ParticlesBody[1] = ParticlesController.transform.GetChild(1).gameObject;
    ParticlesBody[0].GetComponent <ParticleEmitterCustom>().PrepareBurstEmitter(20);
    ParticlesBody[1].GetComponent <ParticleEmitterCustom>().PrepareBurstEmitter(30);

    YahtzeeAnimationParticleBody = YahtzeeAnimationContainer.transform.GetChild(1).gameObject;
    YahtzeeAnimationLetterBody = YahtzeeAnimationContainer.transform.GetChild(2).gameObject;
    InfoPlayerBody = InfoPlayerController.transform.GetChild(0).gameObject;

    for (int i = 0; i < totalFigures; i++) {
      ScoreFigurePlayerContainer[i] =
          Instantiate(FigurePlayerPrefab[numberOfPlayers - 1], FigureContainer[i].transform);
      YahtzeeFigureContainer[i] = ScoreFigurePlayerContainer[i].transform.GetChild(2).gameObject;
    }

    for (int i = 0; i < numberOfPlayers; i++) {
      ScorePlayerBody[i] = ScoreBody.transform.GetChild(i).gameObject;
      // Inside each player's score block, child 0 is the highlight background, child 1 the name
      // label and child 2 holds the total score text.
      scorePlayerText[i] = ScorePlayerBody[i].transform.GetChild(2).GetComponentInChildren<Text>();
      scorePlayerText[i].text = "0";
      ScorePlayerBG[i] = ScorePlayerBody[i].transform.GetChild(0).gameObject;
      ScorePlayerBody[i].transform.GetChild(1).GetComponent <Text>().text = StaticData.playerNames[i];

      ScorePlayerBonusBody[i] = BonusPlayerBody.transform.GetChild(i).gameObject;
      scorePlayerBonusText[i] = ScorePlayerBonusBody[i].transform.GetChild(0).GetComponent <Text>();
      scorePlayerBonusText[i].text = "0";

      ScoreFigurePlayerBody[i] = new GameObject[totalFigures];
      ScoreFigurePlayerButton[i] = new GameObject[totalFigures];
      ScoreFigurePlayerShadow[i] = new GameObject[totalFigures];
      scoreFigurePlayerText[i] = new Text[totalFigures];
      BonusPlayerImage[i] = ScorePlayerBonusBody[i].transform.GetChild(3).gameObject;
      for (int j = 0; j < totalFigures; j++) {
        ScoreFigurePlayerBody[i][j] = ScoreFigurePlayerContainer[j].transform.GetChild(i).gameObject;
        ScoreFigurePlayerButton[i][j] = ScoreFigurePlayerBody[i][j].transform.GetChild(0).gameObject;
        ScoreFigurePlayerShadow[i][j] = ScoreFigurePlayerBody[i][j].transform.GetChild(1).gameObject;
        scoreFigurePlayerText[i][j] = ScoreFigurePlayerBody[i][j].GetComponentInChildren <Text>();
        scoreFigurePlayerText[i][j].text = string.Empty;
        // pos copies j because a C# for loop variable is shared across iterations; without the
        // copy every listener would see the final value of j.
        int pos = j;
        // Only people on this device (profile 0) get click handlers, so clicks never reach the
        // cells of other profiles.
        if (StaticData.playerProfil[i] == 0) {
          ScoreFigurePlayerButton[i][j].GetComponent <Button>().onClick.AddListener(() => {
            ShowScoreForThisFigure(pos);
          });
        }
      }
    }
  }

  /// <summary>
  /// A solo game writes the figure names into child 1 of each row. A duo game collects the
  /// last-figure circles (child 3 of each cell) and sets the title names. Online games also collect
  /// the opponent dice, the waiting spinner, the per-player timers and the timer colors. The second
  /// player's squares start hidden, and the turn transition moves the highlight between players.
  /// </summary>
  private void BuildSpecificElements() {
    ColorUtility.TryParseHtmlString("#A0F2FCFF", out blueColor);
    ColorUtility.TryParseHtmlString("#1192D3FF", out blueColorDone);
    ColorUtility.TryParseHtmlString("#7EDDEAFF", out blueColorTextPotential);
    //SOLO
    if (numberOfPlayers == 1) {
      for (int j = 0; j < totalFigures; j++) {
        ScoreFigurePlayerContainer[j].transform.GetChild(1).gameObject.GetComponentInChildren<Text>().text = StaticLangage.figureName[j];
      }
    }
    //DUO
    if (numberOfPlayers == 2) {
      ScoreFigurePlayerCircle = new GameObject[numberOfPlayers][];
      for (int i = 0; i < numberOfPlayers; i++) {
        ScoreFigurePlayerCircle[i] = new GameObject[totalFigures];
        for (int j = 0; j < totalFigures; j++) {
          ScoreFigurePlayerCircle[i][j] = ScoreFigurePlayerBody[i][j].transform.GetChild(3).gameObject;
        }
      }
      TitlePlayer = new GameObject[numberOfPlayers];
      string p1 = StaticData.playerNames[0];
      string p2 = StaticData.playerNames[1];
      // Online titles use fixed "You"/"Them" labels rather than the stored names, so seat 0 is
      // always the device owner.
      if (StaticData.gameMode == "online") {
        p1 = "You";
        p2 = "Them";

        //Manage special animation for 2p online
        OpponentDice = new GameObject[StaticData.numberOfDices];
        for (int i = 0; i < StaticData.numberOfDices; i++) {
          OpponentDice[i] = OpponentDiceBody.transform.GetChild(i).gameObject;
        }
        WaitingImage = WaitingBody.transform.GetChild(0).gameObject;
        WaitingText = WaitingBody.transform.GetChild(1).gameObject;

        PlayerTimer = new GameObject[numberOfPlayers];
        for (int i = 0; i < numberOfPlayers; i++) {
          // Child 3 of each score block is that player's countdown badge, separate from the
          // circles, which are child 3 of the figure cells.
          PlayerTimer[i] = ScorePlayerBody[i].transform.GetChild(3).gameObject;
        }
        ColorUtility.TryParseHtmlString("#00D03EFF", out greenTimeColor);
        ColorUtility.TryParseHtmlString("#E36F55FF", out redTimeColor);
      }

      TitlePlayer[0] = TitlePlayerBody.transform.GetChild(0).gameObject;
      TitlePlayer[1] = TitlePlayerBody.transform.GetChild(1).gameObject;

      foreach (Transform child in TitlePlayer[0].transform) {
        child.GetComponent <Text>().text = p1;
      }
      foreach (Transform child in TitlePlayer[1].transform) {
        child.GetComponent <Text>().text = p2;
      }

      for (int j = 0; j < totalFigures; j++) {
        ScoreFigurePlayerButton[1][j].GetComponent <Image>().enabled = false;
      }
    }
    if (isTutorial) {
      tutoManager.PrepareTuto();
    }
  }

  /*\
  |*| SIZE POSITION TOOLS
  \*/

  private void SizePositionSet() {
    // Layout works against a reference height of 711.5. The usable height is the canvas minus any
    // banner, capped at the reference, and scale = usable / 711.5; whatever exceeds the cap goes
    // to AdaptAllThePositions. Example: a 900 canvas with a 100 banner gives 800, capped to 711.5,
    // so scale is 1 with 88.5 spare. A 600 canvas without a banner gives scale of about 0.843 and
    // no spare.
    StaticData.screenHeight = cs.GetComponent <RectTransform>().sizeDelta.y;

    float topScreen = StaticData.screenHeight;
    if (StaticData.bannerLoaded) {
      topScreen = topScreen - StaticData.bannerHeight;
    }
    float moreSpace = topScreen;

    if (topScreen > 711.5f) {
      topScreen = 711.5f;
    }
    moreSpace -= topScreen;

    float scale = topScreen / 711.5f;
    // Top menu sizing must run before AdaptSizePositionForMultiOnline, which places the opponent
    // dice just under the top menu's new height.
    AdaptSizePositionTopMenu(topScreen, scale);
    AdaptSizePositionActionController(topScreen, scale);
    AdaptSizePositionDiceController(topScreen, scale);
    AdaptSizePositionChart(topScreen, scale);
    AdaptSizeParticles(scale);
    AdaptSizePositionYahtzeeAnimation(scale);

    if (moreSpace > 0) {
      AdaptAllThePositions(moreSpace);
    }

    if (StaticData.gameMode == "online") {
      AdaptSizePositionForMultiOnline(scale);
    }
    // Only the "tutorial" game mode gets the player-name banner scaled; that banner is used by
    // DisplayCurrentPlayerName.
    if (StaticData.gameMode == "tutorial") {
      AdaptSizePositionForMultiOnSameDevice(scale);
    }

    if (isTutorial) {
      tutoManager.AdaptSizePositionTutoElements(scale);
    }

    screenManager.AdaptSizePositionOfScreenObjects(scale, TopMenuOptionButton);
  }

  private void AdaptSizePositionTopMenu(float screenHeight, float scale) {
    // The menu height is about 60 units at the 711.5 reference. The home button is 14 narrower
    // than that tall, and the option button gets the same size vector.
    float topMenuHeight = 0.08438819f * screenHeight;

    Vector2 sizeDelta = TopMenuContainer.GetComponent <RectTransform>().sizeDelta;
    sizeDelta.y = topMenuHeight;
    TopMenuContainer.GetComponent <RectTransform>().sizeDelta = sizeDelta;

    sizeDelta = TopMenuHomeButton.GetComponent <RectTransform>().sizeDelta;
    sizeDelta.x = topMenuHeight - 14;
    TopMenuHomeButton.GetComponent <RectTransform>().sizeDelta = sizeDelta;

    TopMenuOptionButton.GetComponent <RectTransform>().sizeDelta = sizeDelta;

    for (int i = 0; i < numberOfPlayers; i++) {
      ScorePlayerBody[i].GetComponent <RectTransform>().localScale = new Vector3(scale, scale, scale);
    }
  }

  /// <summary>
  /// The chart is scaled vertically at the controller and horizontally on its inner bodies and
  /// title parts, so the two axes shrink by the same factor without being applied twice.
  /// </summary>
  private void AdaptSizePositionChart(float screenHeight, float scale) {
    RectTransform rect = ChartController.GetComponent <RectTransform>();
    rect.localScale = new Vector3(1, scale, 1);

    // About -85 at the reference height, which puts the chart below the top menu.
    float chartPosy = -0.11954993f * screenHeight;
    rect.anchoredPosition = new Vector2(0, chartPosy);

    for (int i = 0; i < numberOfPlayers; i++) {
      TitlePlayerBody.transform.GetChild(i).transform.GetChild(0).GetComponent <RectTransform>().localScale = new Vector3(scale, 1, 1);

      TitlePlayerBody.transform.GetChild(i).transform.GetChild(1).GetComponent <RectTransform>().localScale = new Vector3(scale, 1, 1);
    }
    //WidthScale
    MinorChartBody.GetComponent <RectTransform>().localScale = new Vector3(scale, 1, 1);
    BonusContainer.GetComponent <RectTransform>().localScale = new Vector3(scale, 1, 1);
    MajorChartBody.GetComponent <RectTransform>().localScale = new Vector3(scale, 1, 1);
  }

  private void AdaptSizePositionActionController(float screenHeight, float scale) {
    RectTransform rect = ActionController.GetComponent <RectTransform>();
    rect.localScale = new Vector3(scale, scale, 1);
    // About 10 units above the bottom at the reference height, lifted by the banner height when a
    // banner is shown.
    float minHeight = 0.014064698f * screenHeight;

    rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, minHeight);
    if (StaticData.bannerLoaded) {
      Vector2 tempAD = rect.anchoredPosition;
      tempAD.y += StaticData.bannerHeight;
      rect.anchoredPosition = tempAD;
    }
  }

  private void AdaptSizePositionDiceController(float screenHeight, float scale) {
    RectTransform rect = DiceController.GetComponent <RectTransform>();
    // At the reference height the dice strip is about 90 tall and sits about 75 up, plus the
    // banner height when a banner is shown. Only the dice body's x scale changes.
    float diceHeight = 0.12658228f * screenHeight;

    Vector2 sizeDelta = rect.sizeDelta;
    sizeDelta.y = diceHeight;
    rect.sizeDelta = sizeDelta;

    float dicePosY = 0.10548524f * screenHeight;
    Vector2 position = rect.anchoredPosition;
    position.y = dicePosY;
    if (StaticData.bannerLoaded) {
      position.y += StaticData.bannerHeight;
    }
    rect.anchoredPosition = position;

    rect = DiceBody.GetComponent <RectTransform>();
    Vector3 temp_scale = rect.localScale;
    temp_scale.x = scale;
    rect.localScale = temp_scale;
  }

  /// <summary>
  /// Spreads extra height among the blocks: the chart moves down by a quarter of it, the action bar
  /// up by a fifth and the dice up by three tenths. With 88.5 spare that is -22.1, +17.7 and +26.6.
  /// </summary>
  private void AdaptAllThePositions(float space) {
    Vector2 position = ChartController.GetComponent <RectTransform>().anchoredPosition;
    position.y -= 0.25f * space;
    ChartController.GetComponent <RectTransform>().anchoredPosition = position;

    position = ActionController.GetComponent <RectTransform>().anchoredPosition;
    position.y += 0.2f * space;
    ActionController.GetComponent <RectTransform>().anchoredPosition = position;

    position = DiceController.GetComponent <RectTransform>().anchoredPosition;
    position.y += 0.3f * space;
    DiceController.GetComponent <RectTransform>().anchoredPosition = position;
  }

  /// <summary>
  /// Places the opponent dice row directly under the top menu, using the menu height set earlier in
  /// SizePositionSet.
  /// </summary>
  private void AdaptSizePositionForMultiOnline(float scale) {
    RectTransform rect = OpponentDiceBody.GetComponent <RectTransform>();

    rect.anchoredPosition = new Vector2(0, -TopMenuContainer.GetComponent <RectTransform>().sizeDelta.y);
    rect.localScale = new Vector3(scale, scale, 1);

    WaitingImage.GetComponent <RectTransform>().localScale = new Vector3(scale, scale, 1);
    WaitingText.GetComponent <RectTransform>().localScale = new Vector3(scale, scale, 1);
  }

  private void AdaptSizePositionForMultiOnSameDevice(float scale) {
    InfoPlayerBody.transform.GetChild(0).GetComponent <RectTransform>().localScale = new Vector3(scale, scale, 1);
  }

  private void AdaptSizePositionYahtzeeAnimation(float scale) {
    YahtzeeAnimationLetterBody.GetComponent <RectTransform>().localScale = new Vector3(scale, scale, 1);
    YahtzeeAnimationParticleBody.GetComponent <RectTransform>().localScale = new Vector3(scale, scale, 1);
  }

  private void AdaptSizeParticles(float scale) {
    foreach (Transform child in ParticlesController.transform) {
      child.GetComponent <RectTransform>().localScale = new Vector3(scale, scale, 1);
    }
  }

  /*\
  |*| GAME AND SCORING: LOGIC AND UI UPDATE
  \*/

  private void DisplayPlayerStartInfo() {
    playerIsPlaying = true;
    rollCounterText.text = PMs[currentPlayerId].rollsLeft.ToString();
    if (numberOfPlayers == 2) {
      ManageTransitionBetweenPlayers();
    }
    if (StaticData.gameMode == "tutorial" && !isTutorial) {
      StartCoroutine(DisplayCurrentPlayerName());
    }
    if (StaticData.gameMode == "online") {
      StartCoroutine(LaunchPlayerTimer(currentPlayerId));
    }
  }

  /// <summary>
  /// On the very first turn the current player's background and figure squares are simply shown.
  /// Later, the background square slides from the previous player to the current one over 0.05 s.
  /// In "tutorial" mode the figure squares slide too, and a square whose done state differs between
  /// the two players flashes toward the new player's color.
  /// </summary>
  private void ManageTransitionBetweenPlayers() {
    float tempDelay = 0.05f;
    if (previousPlayer == -1) {
      ScorePlayerBG[currentPlayerId].GetComponent <Image>().enabled = true;
      for (int i = 0; i < totalFigures; i++) {
        ScoreFigurePlayerButton[currentPlayerId][i].GetComponent <Image>().enabled = true;
      }
    } else {
      StartCoroutine(MoveSquareToCurrentPlayer(ScorePlayerBG[previousPlayer], ScorePlayerBG[currentPlayerId], tempDelay));
      //Useful only in tutorial to change square to score dices
      if (StaticData.gameMode == "tutorial") {
        for (int i = 0; i < totalFigures; i++) {
          StartCoroutine(MoveSquareToCurrentPlayer(ScoreFigurePlayerButton[previousPlayer][i], ScoreFigurePlayerButton[currentPlayerId][i],
                                                   tempDelay));
          if (PMs[previousPlayer].figureIsDone[i] != PMs[currentPlayerId].figureIsDone[i]) {
            StartCoroutine(ChangeColorSquareFigure(ScoreFigurePlayerButton[previousPlayer][i],
                                                   PMs[currentPlayerId].figureIsDone[i], tempDelay));
          }
        }
      }
    }
  }

  /// <summary>
  /// Slides the origin square horizontally in world space along the IncreaseRegular curve. It then
  /// shows the target's image, hides the origin's and puts the origin back, so it looks like one
  /// square moving. With a 0.05 s delay the loop may last only a frame or two.
  /// </summary>
  private IEnumerator MoveSquareToCurrentPlayer(GameObject Origin, GameObject Target, float delay) {
    RectTransform rectO = Origin.GetComponent <RectTransform>();
    RectTransform rectT = Target.GetComponent <RectTransform>();

    Vector2 originPos = rectO.transform.position;
    Vector2 targetPos = rectT.transform.position;
    float t = 0;
    float path = targetPos.x - originPos.x;
    while (t < delay) {
      rectO.transform.position = new Vector2(originPos.x + path * IncreaseRegular.Evaluate(t / delay), originPos.y);
      t += Time.deltaTime;
      yield return new WaitForEndOfFrame();
    }

    Target.GetComponent <Image>().enabled = true;
    Origin.GetComponent <Image>().enabled = false;
    Origin.transform.position = originPos;
  }

  /// <summary>
  /// Lerps from plain to done color, or the reverse, then after 0.1 s puts back the origin color.
  /// By then MoveSquareToCurrentPlayer, started with the same delay on the same square, has hidden
  /// it, so the previous player's square keeps its own color for its next turn.
  /// </summary>
  private IEnumerator ChangeColorSquareFigure(GameObject square, bool done, float delay) {
    Image image = square.GetComponent <Image>();
    Color originColor = blueColor;
    Color targetColor = blueColor;
    if (done) {
      targetColor = blueColorDone;
    } else {
      originColor = blueColorDone;
    }
    float t = 0;
    while (t < delay) {
      image.color = Color.Lerp(originColor, targetColor, t / delay);
      t += Time.deltaTime;
      yield return new WaitForEndOfFrame();
    }

    image.color = targetColor;
    yield return new WaitForSeconds(0.1f);
    image.color = originColor;
  }

  /// <summary>
  /// The banner appears at 0.6 scale and grows to 2.5 over 2 s while fading in, starts fading out a
  /// second later, and is switched off about 2.2 s after it first appeared.
  /// </summary>
  private IEnumerator DisplayCurrentPlayerName() {
    InfoPlayerController.SetActive(true);
    InfoPlayerBody.GetComponentInChildren <Text>().text = StaticData.playerNames[currentPlayerId].ToString();
    InfoPlayerBody.GetComponent <RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
    yield return new WaitForSeconds(0.2f);
    StartCoroutine(StaticMove.ChangeUIObjectScale(InfoPlayerBody, 2.5f, IncreaseRegular, 2));
    StartCoroutine(StaticMove.ChangeUIAlphaOpacity(InfoPlayerBody, true, 1f, 5));
    yield return new WaitForSeconds(1f);
    StartCoroutine(StaticMove.ChangeUIAlphaOpacity(InfoPlayerBody, false, 0, 1));
    yield return new WaitForSeconds(1f);
    InfoPlayerController.SetActive(false);
  }

  /// <summary>
  /// AI turns set the global AI flag, start the watchdog that re-launches the AI and launch it.
  /// Human turns may first load the test board, and wait one frame after it before allowing play.
  /// </summary>
  private IEnumerator GameStart() {
    yield return new WaitForSeconds(1f);
    paused = false;
    if (PMs[currentPlayerId].isAI) {
      StaticData.isAI = true;
      StartCoroutine(LaunchTimerForAI());
      PMs[currentPlayerId].LaunchAI();
    } else {
      if (StaticData.testBoard) {
        SetDataForTest();
        yield return null;
      }
      AllowHumanPlayerToPlay();
    }
  }

  /// <summary>
  /// In "tutorial" mode the open figure squares are clickable from the start of the turn; in other
  /// modes AllowHumanToSelectFigure unlocks them after the first roll.
  /// </summary>
  private void AllowHumanPlayerToPlay() {
    if (StaticData.gameMode == "tutorial") {
      for (int i = 0; i < totalFigures; i++) {
        if (!PMs[currentPlayerId].figureIsDone[i]) {
          ScoreFigurePlayerButton[currentPlayerId][i].GetComponent <Button>().enabled = true;
        }
      }
    }
    rollCounterText.text = PMs[currentPlayerId].rollsLeft.ToString();
    firstRoll = true;
    RollButton.GetComponent <Button>().enabled = true;
  }

  /// <summary>
  /// Scores 10 in every figure but the last for player 0, updating the board after each. It leaves
  /// one figure open and sets the rounds done to totalFigures - 2. In a solo game GoToTheNextStep
  /// then wraps to player 0 and counts one more round, so one round remains.
  /// </summary>
  private void SetDataForTest() {
    Debug.Log("data for test");
    for (int i = 0; i < totalFigures - 1; i++) {
      PMs[0].scoreFigureResult[i] = 10;
      figureSelected = i;
      PMs[0].figureChosen = i;
      PMs[0].score += 10;
      if (i < StaticData.numberOfMinorFigures) {
        PMs[0].minorScore += 10;
      } else {
        PMs[0].majorScore += 10;
      }

      UpdateBoardDisplay();
    }
    PMs[0].figuresLeft = 1;
    PMs[0].minorFiguresLeft = 0;
    PMs[0].majorFiguresLeft = 1;
    numberOfRoundsDone = totalFigures - 2;
    GoToTheNextStep();
  }

  /*\
  |*| DICE ROLLING
  \*/

  public void RollButtonPressed() {
    if (isTutorial) {
      tutoManager.ManageTutorial(false);
      return;
    }
    if (paused) {
      return;
    }
    paused = true;
    RollButton.GetComponent<Button>().enabled = false;
    StartCoroutine(WaitToAllowHumanPlayerToPlay(StaticData.dice_roll_time));
    if (figureSelected > -1) {
      scoreFigurePlayerText[currentPlayerId][figureSelected].text = string.Empty;
      ScoreFigurePlayerShadow[currentPlayerId][figureSelected].SetActive(false);
      figureSelected = -1;
      DisplayStatusButton(PlayBody, false);
    }

    PMs[currentPlayerId].MakeTheDicesRolling();
    StartCoroutine(DisplayPotentialScoreForAllAvailableFigures());

    // Only the turn's first roll shows the Play button and unlocks the figure squares.
    if (firstRoll) {
      StartCoroutine(DisplayPlayButton());
      AllowHumanToSelectFigure();
    }
    rollCounterText.text = PMs[currentPlayerId].rollsLeft.ToString();
    // With no rolls left the roll button stays grey and disabled; otherwise PressButtonAnimation
    // re-enables it after its half-second press animation.
    if (PMs[currentPlayerId].rollsLeft == 0) {
      DisplayStatusButton(RollBody, false);
      RollButton.GetComponent<Button>().enabled = false;
    } else {
      StartCoroutine(PressButtonAnimation(RollBody));
    }
  }

  private IEnumerator WaitToAllowHumanPlayerToPlay(float delay) {
    yield return new WaitForSeconds(delay);
    paused = false;
  }

  private void AllowHumanToSelectFigure() {
    for (int i = 0; i < totalFigures; i++) {
      if (!PMs[currentPlayerId].figureIsDone[i]) {
        ScoreFigurePlayerButton[currentPlayerId][i].GetComponent <Button>().enabled = true;
      }
    }
  }

  /// <summary>
  /// Narrows the roll container to 180 wide at offset 15 to make room for the Play button. Play is
  /// shown greyed and disabled until a figure is picked.
  /// </summary>
  private IEnumerator DisplayPlayButton() {
    RollContainer.GetComponent <RectTransform>().sizeDelta = new Vector2(180, 0);
    RollContainer.GetComponent <RectTransform>().anchoredPosition = new Vector2(15, 0);
    DisplayStatusButton(PlayBody, false);
    PlayContainer.SetActive(true);
    PlayButton.GetComponent <Button>().enabled = false;
    yield return new WaitForSeconds(1);
  }

  /// <summary>
  /// Active: raised with a 5-unit drop shadow and full opacity. Inactive: pushed 10 units down, no
  /// shadow and 40% opacity.
  /// </summary>
  private void DisplayStatusButton(GameObject body, bool active) {
    GameObject button = body.transform.GetChild(0).gameObject;
    if (active) {
      body.GetComponent <RectTransform>().offsetMax = Vector2.zero;
      button.GetComponent <Shadow>().effectDistance = new Vector2(0, -5);
      body.GetComponent <CanvasGroup>().alpha = 1;
    } else {
      body.GetComponent <RectTransform>().offsetMax = new Vector2(0, -10);
      button.GetComponent <Shadow>().effectDistance = Vector2.zero;
      body.GetComponent <CanvasGroup>().alpha = 0.4f;
    }
  }

  /// <summary>
  /// Open figures are blanked at once. Once the roll time has passed they are filled from
  /// scoreFigurePotential in the light blue potential color and faded in; done figures keep their
  /// scored values.
  /// </summary>
  private IEnumerator DisplayPotentialScoreForAllAvailableFigures() {
    for (int i = 0; i < totalFigures; i++) {
      if (PMs[currentPlayerId].figureIsDone[i]) continue;
      scoreFigurePlayerText[currentPlayerId][i].text = string.Empty;
    }
    yield return new WaitForSeconds(StaticData.dice_roll_time);
    for (int i = 0; i < totalFigures; i++) {
      if (PMs[currentPlayerId].figureIsDone[i]) continue;
      Text text = scoreFigurePlayerText[currentPlayerId][i];
      text.gameObject.SetActive(false);
      text.color = blueColorTextPotential;
      text.text = PMs[currentPlayerId].scoreFigurePotential[i].ToString();
      StartCoroutine(StaticMove.ChangeUITextOpacity(text.gameObject, true, 1f, 0.3f));
    }
  }

  /// <summary>
  /// Clicks are ignored before the first roll. In the tutorial only step 11 accepts them, and not
  /// once figure 5 is picked. A click selects the figure, unselects it if it was already selected,
  /// or moves the selection. Example: with 3 selected, clicking 5 highlights 5, returns 3 to the
  /// potential color and sets figureSelected to 5. The Play button is enabled exactly while a
  /// figure is selected.
  /// </summary>
  public void ShowScoreForThisFigure(int pos) {
    if (firstRoll) {
      return;
    }
    if (isTutorial) {
      if (StaticData.tutorialStep != 11 || figureSelected == 5) {
        return;
      }
      tutoManager.ManageTutorial(false);
    }
    Text text = scoreFigurePlayerText[currentPlayerId][pos];
    if (figureSelected == -1) {
      if (isTutorial) {
        text.text = PMs[currentPlayerId].scoreFigurePotential[pos].ToString();
      }
      text.color = blueColorDone;
      ScoreFigurePlayerShadow[currentPlayerId][pos].SetActive(true);
      figureSelected = pos;
    } else if (figureSelected == pos) {
      text.color = blueColorTextPotential;
      ScoreFigurePlayerShadow[currentPlayerId][pos].SetActive(false);
      figureSelected = -1;
    } else {
      text.color = blueColorDone;
      ScoreFigurePlayerShadow[currentPlayerId][pos].gameObject.SetActive(true);
      scoreFigurePlayerText[currentPlayerId][figureSelected].color = blueColorTextPotential;
      ScoreFigurePlayerShadow[currentPlayerId][figureSelected].SetActive(false);
      figureSelected = pos;
    }
    if (figureSelected > -1) {
      PlayButton.GetComponent <Button>().enabled = true;
      DisplayStatusButton(PlayBody, true);
    } else {
      PlayButton.GetComponent <Button>().enabled = false;
      DisplayStatusButton(PlayBody, false);
    }
  }

  /// <summary>
  /// Ignored unless Play is active and a figure is picked; in the tutorial only step 12 goes
  /// through. All input for the current player is locked and paused set before the choice goes to
  /// ValidateScoreForThisFigure. paused stays set until NextPlayerToPlay clears it on the next
  /// turn.
  /// </summary>
  public void PlayButtonPressed() {
    if (!PlayButton.GetComponent <Button>().isActiveAndEnabled || figureSelected == -1) {
      return;
    }
    if (isTutorial) {
      if (StaticData.tutorialStep == 12) {
        tutoManager.ManageTutorial(false);
      } else {
        return;
      }
    }
    PlaySound("play", 1.0f);

    DisplayStatusButton(PlayBody, false);
    PlayButton.GetComponent <Button>().enabled = false;
    RollButton.GetComponent <Button>().enabled = false;
    paused = true;
    for (int i = 0; i < totalFigures; i++) {
      ScoreFigurePlayerButton[currentPlayerId][i].GetComponent <Button>().enabled = false;
    }
    PMs[currentPlayerId].figureChosen = figureSelected;
    PMs[currentPlayerId].ValidateScoreForThisFigure();
  }

  /*\
  |*| UPDATE DISPLAY AND GAME FLOW
  \*/
  public void LaunchYahtzeeAnimation() {
    StartCoroutine(ManageYahtzeeAnimation());
  }

  /// <summary>
  /// Starts after the roll time. It pauses input, fades the backdrop to 0.3 opacity, waits as long
  /// as yatzyAnim.StartAnim returns, fades the backdrop out and unpauses.
  /// </summary>
  private IEnumerator ManageYahtzeeAnimation() {
    yield return new WaitForSeconds(StaticData.dice_roll_time);
    paused = true;

    PlaySound("yatzy", 1.0f);

    yield return new WaitForSeconds(0.2f);
    YahtzeeAnimationContainer.SetActive(true);
    StartCoroutine(StaticMove.ChangeUIObjectOpacity(YahtzeeAnimationContainer.transform.GetChild(0).gameObject, true, 0.3f, 0.5f));
    yield return new WaitForSeconds(yatzyAnim.StartAnim());
    StartCoroutine(StaticMove.ChangeUIObjectOpacity(YahtzeeAnimationContainer.transform.GetChild(0).gameObject, false, 0, 0.7f));
    paused = false;
  }

  /// <summary>
  /// Needs figureSelected to hold a valid figure, because it disables that square. It stops the
  /// online countdown, marks the board busy for EndOfGame and blanks the unplayed potentials. For
  /// the online opponent (player 1) the opponent dice are shown before the score animation.
  /// </summary>
  public void UpdateBoardDisplay(bool yahtzee = false) {
    playerIsPlaying = false;
    isAnim = true;
    for (int i = 0; i < totalFigures; i++) {
      if (!PMs[currentPlayerId].figureIsDone[i]) {
        scoreFigurePlayerText[currentPlayerId][i].text = string.Empty;
      }
    }
    ScoreFigurePlayerButton[currentPlayerId][figureSelected].GetComponent <Button>().enabled = false;

    if (LastFigurePlayed != null) {
      StartCoroutine(StaticMove.ChangeUIObjectScale(LastFigurePlayed, 0, IncreaseRegular, 0.2f, true));
    }

    if (StaticData.gameMode == "online") {
      PlayerTimer[currentPlayerId].SetActive(false);
    }

    //SPECIAL ONLINE ANIMATION
    if (StaticData.gameMode == "online" && currentPlayerId == 1) {
      StartCoroutine(ManageOpponentDiceAnimation(yahtzee));
    } else {
      StartCoroutine(ManageScoreDisplayAnimation(yahtzee));
    }
  }

  /// <summary>
  /// Each die starts 400 units to the right, showing its face from the dice texture set at
  /// StaticData.diceTexture + 1. The dice slide to x = -140 + 70i (-140 to 140 for five dice). The
  /// waits before each die add up, so they start at 0, 0.05, 0.15, 0.3 and 0.5 s. A yahtzee adds
  /// 1.2 s, and the dice then leave to x = -700 + 70i.
  /// </summary>
  private IEnumerator ManageOpponentDiceAnimation(bool yahtzee) {
    yield return new WaitForSeconds(0.2f);
    float wait = 0.05f;
    float timeOpacity = 0.2f;
    float timeMove = 0.6f;
    for (int i = 0; i < StaticData.numberOfDices; i++) {
      OpponentDice[i].GetComponent <RectTransform>().anchoredPosition = new Vector2(400, 0);
      OpponentDice[i].GetComponent <Image>().sprite = diceManager
        .spritesForThisDiceTexture[StaticData.diceTexture + 1].staticSprites[diceManager.diceResult[i]];
    }
    OpponentDiceContainer.SetActive(true);
    StartCoroutine(StaticMove.ChangeUIObjectOpacity(OpponentDiceBody, true, 0.5f, timeOpacity));

    for (int i = 0; i < StaticData.numberOfDices; i++) {
      yield return new WaitForSeconds(i * wait);
      StartCoroutine(StaticMove.MoveUIObjectFromAToB(OpponentDice[i], new Vector2(-140 + 70 * i, 0), MoveWithBounce, timeMove));
    }

    if (PMs[currentPlayerId].thereIsYahtzee) //ANIMATION YAHTZEE
      {
      LaunchYahtzeeAnimation();
      yield return new WaitForSeconds(1.2f);
    }

    yield return new WaitForSeconds(1.2f);
    StartCoroutine(ManageScoreDisplayAnimation(yahtzee, true));

    yield return new WaitForSeconds(0.3f);
    for (int i = 0; i < StaticData.numberOfDices; i++) {
      yield return new WaitForSeconds(i * wait);
      StartCoroutine(StaticMove.MoveUIObjectFromAToB(OpponentDice[i], new Vector2(-700 + 70 * i, 0), LeaveWithBounce, timeMove));
    }
    yield return new WaitForSeconds(timeMove);
    StartCoroutine(StaticMove.ChangeUIObjectOpacity(OpponentDiceBody, false, 0, timeOpacity));
    yield return new WaitForSeconds(1);
    OpponentDiceContainer.SetActive(false); //Opponent played
  }

  /// <summary>
  /// player is copied at the start, so the score lands on the right player after the waits. Local
  /// turns shrink the five dice with 0.1 s staggers; the 0.6 s wait (4 × 0.1 + 0.2) is when the
  /// last die has shrunk. The minor count-up runs only while the minor bonus is not yet won, or on
  /// the turn it is won. In the tutorial the turn moves on only at step 4.
  /// </summary>
  private IEnumerator ManageScoreDisplayAnimation(bool yahtzee, bool opponent = false) {
    int player = currentPlayerId;

    yield return new WaitForSeconds(0.1f);
    if (!opponent) {
      PlaySound("shine", 0.7f);
    }
    yield return new WaitForSeconds(0.1f);
    int figure = PMs[player].figureChosen;

    float wait = 0.1f;
    float time = 0.2f;
    if (!opponent) {
      for (int i = 0; i < 5; i++) {
        StartCoroutine(MakeDiceDisappear(diceManager.diceImage[i], i, wait, time));
      }
    }

    yield return new WaitForSeconds(4 * wait + time);
    StartCoroutine(LaunchFigureScoreAnimation(figure, yahtzee));

    int scoreToAdd = PMs[player].scoreFigureResult[PMs[player].figureChosen];
    if (figure < StaticData.numberOfMinorFigures) {
      if (PMs[player].minorBonusScore == 0 || showMinorBonus) {
        StartCoroutine(LaunchMinorScoreAnimation(scoreToAdd));
      }
    }
    StartCoroutine(LaunchPlayerScoreAnimation(scoreToAdd));

    yield return new WaitForSeconds(0.2f);
    // Outside the tutorial in a two-player game, "tutorial" mode marks every player's last figure
    // and online marks only player 1's; otherwise no circle is kept.
    if (numberOfPlayers == 2 && !isTutorial) {
      if (StaticData.gameMode == "tutorial" || player == 1) {
        LastFigurePlayed = ScoreFigurePlayerCircle[player][figureSelected];
        LastFigurePlayed.SetActive(true);
      } else {
        LastFigurePlayed = null;
      }
    }

    yield return new WaitForSeconds(0.3f);
    diceManager.ResetDiceBoard();

    if (!isTutorial || StaticData.tutorialStep == 4) {
      GoToTheNextStep();
    }
  }

  /// <summary>
  /// Hides the die's round frame at once, waits i × wait, then shrinks the scale by the curve
  /// value; with a start scale of 1 and a curve from 0 to 1 it reaches 0. The final line forces it
  /// to exactly zero.
  /// </summary>
  private IEnumerator MakeDiceDisappear(Image dice, int i, float wait, float time) {
    diceManager.diceRoundImage[i].enabled = false;
    yield return new WaitForSeconds(i * wait);
    RectTransform rect = dice.GetComponent <RectTransform>();
    float t = 0;
    float init = rect.localScale.x;
    while (t < time) {
      float scale = init - IncreaseRegular.Evaluate(t / time);
      rect.localScale = new Vector3(scale, scale, scale);
      t += Time.deltaTime;
      yield return new WaitForEndOfFrame();
    }
    rect.localScale = Vector3.zero;
  }

  /// <summary>
  /// The particle burst is placed on the scored square by converting its screen position to world
  /// and back through cam. The score is then written in white with a shadow, the square takes the
  /// done color and, for a yahtzee, the player's marker in that figure row is shown.
  /// </summary>
  private IEnumerator LaunchFigureScoreAnimation(int figure, bool yahtzee) {
    int player = currentPlayerId;
    Vector3 targetPos = cam.ScreenToWorldPoint(ScoreFigurePlayerButton[currentPlayerId][figure].GetComponent <RectTransform>().position);
    ParticlesBody[0].SetActive(true);
    ParticlesBody[0].transform.position = cam.WorldToScreenPoint(targetPos);
    ParticlesBody[0].GetComponent <ParticleEmitterCustom>().ActivatePreparedParticles(0);
    yield return new WaitForSeconds(0.1f);

    ScoreFigurePlayerShadow[player][figureSelected].SetActive(false);
    Text text = scoreFigurePlayerText[player][figure];
    text.text = PMs[player].scoreFigureResult[figure].ToString();
    text.color = Color.white;
    text.GetComponent <Shadow>().enabled = true;
    ScoreFigurePlayerButton[player][figure].GetComponent <Image>().color = blueColorDone;

    if (yahtzee) {
      YahtzeeFigureContainer[figure].transform.GetChild(currentPlayerId).gameObject.SetActive(true);
    }
    yield return new WaitForSeconds(0.6f);
    ParticlesBody[0].SetActive(false);
  }

  /// <summary>
  /// Counts the minor subtotal up by one every 0.03 s from its value before this figure. If the
  /// count hits the bonus threshold, it jumps straight to the new value and bounces the total
  /// score. Example: from 50 to 66 with a threshold of 60, it shows 51 to 59 and then 66.
  /// </summary>
  private IEnumerator LaunchMinorScoreAnimation(int add) {
    int player = currentPlayerId;
    float target = PMs[player].minorScore;
    float init = target - add;
    float score = init;
    while (score < target) {
      score += 1;
      if (score == StaticData.scoreToGetBonus) {
        score = target;
        StartCoroutine(BounceTheGameObject(scorePlayerText[player].gameObject, 0.3f));
      }
      scorePlayerBonusText[player].text = score.ToString();
      yield return new WaitForSeconds(0.03f);
    }
    scorePlayerBonusText[player].text = target.ToString();

    if (showMinorBonus) {
      StartCoroutine(DisplayMinorBonus(player));
    }
  }

  /// <summary>
  /// Clears showMinorBonus so the bonus is shown only once, bursts the bonus particles on the
  /// player's bonus image and leaves the image visible.
  /// </summary>
  private IEnumerator DisplayMinorBonus(int player) {
    PlaySound("bonus");
    showMinorBonus = false;
    Vector3 targetPos = cam.ScreenToWorldPoint(BonusPlayerImage[player].transform.position);
    ParticlesBody[1].SetActive(true);
    ParticlesBody[1].transform.position = cam.WorldToScreenPoint(targetPos);
    ParticlesBody[1].GetComponent <ParticleEmitterCustom>().ActivatePreparedParticles(3);
    BonusPlayerImage[player].SetActive(true);
    yield return new WaitForSeconds(1f);
    ParticlesBody[1].SetActive(false);
  }

  /// <summary>
  /// Counts the total up by one every 0.03 s, with a bounce for gains of 10 or more. showMinorBonus
  /// is read at the start: when set, the count starts bonusReward lower so it covers the bonus too.
  /// Clearing isAnim at the end lets EndOfGame continue.
  /// </summary>
  private IEnumerator LaunchPlayerScoreAnimation(int add) {
    if (add > 9) {
      StartCoroutine(BounceTheGameObject(scorePlayerText[currentPlayerId].gameObject, 0.3f));
    }
    float target = PMs[currentPlayerId].score;
    float init = target - add;
    int player = currentPlayerId;

    if (showMinorBonus) {
      init -= StaticData.bonusReward;
    }
    float score = init;
    while (score < target) {
      score += 1;
      scorePlayerText[player].text = score.ToString();
      yield return new WaitForSeconds(0.03f);
    }
    scorePlayerText[player].text = target.ToString();
    isAnim = false;
  }

  /// <summary>
  /// Scales by initScale × (1 + curve value) over s seconds. It always ends at scale 1 whatever the
  /// starting scale was.
  /// </summary>
  public IEnumerator BounceTheGameObject(GameObject target, float s) {
    RectTransform rect = target.GetComponent <RectTransform>();
    float initScale = rect.localScale.x;
    float scale = initScale;
    float t = 0;
    while (t <= s) {
      scale = initScale + initScale * Bounce.Evaluate(t / s);
      rect.localScale = new Vector3(scale, scale, scale);
      t += Time.deltaTime;
      yield return new WaitForEndOfFrame();
    }
    rect.localScale = Vector3.one;
  }

  /// <summary>
  /// Advances the turn. For two players 0 goes to 1 without counting, and 1 goes back to 0 with one
  /// more round done. After the last round, batch test runs record the scores and other games end.
  /// Otherwise the UI is reset for the new player, the previous player's data is reset, the new
  /// turn is displayed, and play starts after WaitForNextPlayer.
  /// </summary>
  public void GoToTheNextStep() {
    previousPlayer = currentPlayerId;
    if (currentPlayerId < numberOfPlayers - 1) {
      currentPlayerId++;
    } else {
      currentPlayerId = 0;
      numberOfRoundsDone++;
    }
    if (numberOfRoundsDone == totalFigures) {
      if (StaticData.testRunning) {
        RegisterTheResults();
      } else {
        StartCoroutine(EndOfGame());
      }
    } else {
      ResetData();
      PMs[previousPlayer].ResetData();
      DisplayPlayerStartInfo();
      StartCoroutine(WaitForNextPlayer());
    }
  }

  /// <summary>
  /// Waits until the last score animation finishes. Player 0 wins unless a two-player game has
  /// player 0 strictly behind, so a tie counts as a win. The tutorial only shows the end screen.
  /// Other games send analytics and show the interstitial when an AdManager exists, then show the
  /// end screen and save player 0's detailed scores with the result.
  /// </summary>
  private IEnumerator EndOfGame() {
    paused = true;
    while (isAnim) {
      yield return null;
    }
    yield return new WaitForSeconds(0.2f);
    List<int>[] playerResults = CalculatePlayerResults();

    if (isTutorial) {
      PlaySound("end");
      screenManager.OpenEndGameScreen(playerResults[0]);
    } else {
      string result = "win";
      if (numberOfPlayers == 2 && playerResults[0][0] < playerResults[0][1]) {
        result = "lost";
      }

      if (AdManager.instance) {
        Analytics.instance.GA(StaticData.gameMode, "end", result, 0);
        AdManager.instance.ShowEndGameInterstitial();
      }
      yield return new WaitForEndOfFrame();
      PlaySound("end"); //END GAME
      screenManager.OpenEndGameScreen(playerResults[0]);
      yield return new WaitForEndOfFrame();

      SaveManager.SaveGame(playerResults[1], result);
    }
  }

  /// <summary>
  /// List 0 holds every player's total. List 1 holds player 0's minor part (with its bonuses),
  /// major part (with the yahtzee bonus), total and yahtzee count.
  /// </summary>
  private List<int>[] CalculatePlayerResults() {
    List<int>[] playerResults = new List<int>[2];
    List<int> scores = new List<int>();
    for (int i = 0; i < numberOfPlayers; i++) {
      scores.Add(PMs[i].score);
    }
    playerResults[0] = scores;

    //SAVE PLAYER DATA
    scores = new List<int>();
    scores.Add(PMs[0].minorScore + PMs[0].minorBonusScore + PMs[0].yahtzeeMinorBonus);
    scores.Add(PMs[0].majorScore + PMs[0].yahtzeeMajorBonus);
    scores.Add(PMs[0].score);
    scores.Add(PMs[0].numberOfYahtzee);
    playerResults[1] = scores;

    return playerResults;
  }

  private void RegisterTheResults() {
    int[] tempScores = new int[numberOfPlayers];
    for (int i = 0; i < numberOfPlayers; i++) {
      tempScores[i] = PMs[i].score;
    }
    StaticData.results.Add(tempScores);

    // Batch simulation: each finished game is stored and the Board scene reloads until the
    // requested number of games is used up; the statistics below are then worked out over every
    // stored game and printed, a line a player. Timer time is added only while games remain.
    StaticData.gamesLeft -= 1;
    if (StaticData.gamesLeft > 0) {
      StaticData.testTimer += timer;
      SceneManager.LoadScene("Board");
    } else {
      int nbOfResults = StaticData.results.Count;
      int[] playerWins = new int[numberOfPlayers];
      int[] playerHighest = new int[numberOfPlayers];
      for (int i = 0; i < numberOfPlayers; i++) {
        playerWins[i] = 0;
        playerHighest[i] = 0;
      }
      // The winner needs strictly more points, so a tie goes to the lower player index. A game
      // where every score is 0 logs a message and counts no win.
      for (int i = 0; i < nbOfResults; i++) {
        int mostPoints = 0;
        int winner = -1;
        for (int j = 0; j < numberOfPlayers; j++) {
          if (StaticData.results[i][j] > mostPoints) {
            mostPoints = StaticData.results[i][j];
            winner = j;
          }
          if (StaticData.results[i][j] > playerHighest[j]) {
            playerHighest[j] = StaticData.results[i][j];
          }
        }
        if (mostPoints == 0 || winner < 0) {
          Debug.Log("y a un bug mon gros!");
        } else {
          playerWins[winner] += 1;
        }
      }
      for (int i = 0; i < numberOfPlayers; i++) {
        int mean = 0;
        List<int> pResult = new List<int>();
        for (int j = 0; j < nbOfResults; j++) {
          pResult.Add(StaticData.results[j][i]);
          mean += StaticData.results[j][i];
        }
        // The standard deviation divides by the number of games, not one less. Example: 200, 250
        // and 300 give a mean of 250 and a deviation of about 40.8.
        float pmean = mean * (1.0f / nbOfResults);
        float std = 0;
        for (int j = 0; j < nbOfResults; j++) {
          std += Mathf.Pow(pResult[j] - pmean, 2);
        }
        std = Mathf.Sqrt(std / nbOfResults);
        pResult.Sort();
        // Median of the sorted scores: the middle one for an odd count; with 4 results the indices
        // are 1 and 2, averaged.
        float median = pResult[nbOfResults / 2];
        if (nbOfResults % 2 == 0) {
          median = (pResult[nbOfResults / 2 - 1] + pResult[nbOfResults / 2]) * 0.5f;
        }
        Debug.Log("Player " + (i + 1) + ": wins " + playerWins[i] + ", highest " + playerHighest[i] + ", mean " + pmean + ", std " + std + ", median " + median);
      }
    }
  }

  /// <summary>
  /// Waits StaticData.waitTimer after the previous turn, plus 5 to 12 random seconds with the
  /// waiting spinner for online turns of a player who does not play on this device.
  /// </summary>
  private IEnumerator WaitForNextPlayer() {
    yield return new WaitForSeconds(StaticData.waitTimer); //Animation of opponent!
    //PADDING
    if (StaticData.gameMode == "online" && !PMs[currentPlayerId].isDevicePlayer) {
      float wait = Random.Range(5f, 12f);
      StartCoroutine(LaunchWaitingTimer(wait));
      yield return new WaitForSeconds(wait);
    }
    NextPlayerToPlay();
  }

  /// <summary>
  /// After a 0.2 s fade-in the spinner turns at 300 degrees per second. The text alpha moves by
  /// 0.02 a frame, snaps to exactly 0 or 1 and reverses at each end, giving about 50 frames per
  /// fade. At the end everything is hidden again.
  /// </summary>
  private IEnumerator LaunchWaitingTimer(float wait) {
    WaitingContainer.SetActive(true);

    yield return new WaitForSeconds(0.2f);
    StartCoroutine(StaticMove.ChangeUIObjectOpacity(WaitingBG, true, 0.3f, 0.2f));
    yield return new WaitForSeconds(0.2f);
    wait = wait - 0.2f;
    StartCoroutine(StaticMove.ChangeUIObjectOpacity(WaitingImage, true, 1, 0.2f));
    StartCoroutine(StaticMove.ChangeUITextOpacity(WaitingText, true, 1, 0.2f));
    float t = 0;
    float delay = wait;
    float speed = 300;

    Text waitingText = WaitingText.GetComponent <Text>();
    Color myColor = waitingText.color;
    myColor.a = 0;
    float c = 0.02f;
    while (t < delay) {
      WaitingImage.transform.Rotate(new Vector3(0, 0, -speed * Time.deltaTime));
      waitingText.color = myColor;
      if (myColor.a >= 1 || myColor.a <= 0) {
        myColor.a = Mathf.RoundToInt(myColor.a);
        c = -c;
      }
      myColor.a += c;
      t += Time.deltaTime;
      yield return new WaitForEndOfFrame();
    }

    WaitingContainer.SetActive(false);
    WaitingText.SetActive(false);
    WaitingImage.SetActive(false);
    WaitingBG.SetActive(false);
  }

  /// <summary>
  /// Undoes DisplayPlayButton: the roll container is back to 350 wide at offset 25 and raised, Play
  /// is hidden and the new current player's figure squares are locked until their turn unlocks
  /// them.
  /// </summary>
  private void ResetData() {
    figureSelected = -1;
    RollContainer.GetComponent <RectTransform>().sizeDelta = new Vector2(350, 0);
    RollContainer.GetComponent <RectTransform>().anchoredPosition = new Vector2(25, 0);
    DisplayStatusButton(RollBody, true);

    PlayContainer.SetActive(false);
    for (int r = 0; r < totalFigures; r++) {
      ScoreFigurePlayerButton[currentPlayerId][r].GetComponent <Button>().enabled = false;
    }
  }

  /// <summary>
  /// Clears paused so the new player can act. AI turns may reset firstRoll so their first roll
  /// shows the dice again; human turns get the roll button.
  /// </summary>
  private void NextPlayerToPlay() {
    paused = false;
    if (PMs[currentPlayerId].isAI) {
      StaticData.isAI = true;
      // The board's dice were hidden at the end of the last turn: when the computer's moves are
      // shown, its first roll shows them again, as a person's first roll does.
      if (StaticData.showMovesOfAI) {
        firstRoll = true;
      }
      PMs[currentPlayerId].LaunchAI();
      StartCoroutine(LaunchTimerForAI());
    } else {
      StaticData.isAI = false;
      AllowHumanPlayerToPlay();
    }
  }

  //Boost the IA playing. It should allow to play new round without taking any risk of not having a round played
  private IEnumerator LaunchTimerForAI() {
    float t = 0;
    while (paused) { //To wait the potential waiting time normal or online
      yield return null;
    }
    while (StaticData.isAI && !paused) {
      if (t > StaticData.waitTimer) {
        PMs[currentPlayerId].LaunchAI();
        t = 0;
      }
      t += Time.deltaTime;
      yield return null;
    }
  }

  public void GoToTheSameGame() {
    PlaySound("pop", 1f);
    StartCoroutine(LaunchScene("Board"));
  }

  /// <summary>
  /// Ignored during the tutorial. Leaving is immediate when forced, before any round is done or
  /// after the last; in mid-game a confirmation screen opens instead.
  /// </summary>
  public void GoToMenu(bool finish) {
    if (isTutorial) {
      return;
    }
    if (finish || numberOfRoundsDone == 0 || numberOfRoundsDone == totalFigures) {
      StartCoroutine(LaunchScene("Menu"));
    } else {
      screenManager.OpenLeavingScreen();
    }
    PlaySound("back", 1f);
  }

  /// <summary>
  /// Fades to black for 0.5 s (0.2 s in the tutorial) before loading, so the load happens behind
  /// the fade.
  /// </summary>
  private IEnumerator LaunchScene(string scene) {
    float delay = 0.5f;
    if (isTutorial) {
      delay = 0.2f;
    }
    screenManager.BlackBGFadeIn(delay);
    yield return new WaitForSeconds(delay);
    SceneManager.LoadScene(scene);
  }

  /// <summary>
  /// Shows a press: the shadow is removed and the body pushed down by twice the shadow's y. Both
  /// then ease back over 0.5 s. With the active shadow of -5 the offset goes -10, -5 at halfway,
  /// then 0. The button is re-enabled only at the end, so it cannot be pressed mid-animation.
  /// </summary>
  private IEnumerator PressButtonAnimation(GameObject body) {
    GameObject button = body.transform.GetChild(0).gameObject;
    float shadowY = button.GetComponent <Shadow>().effectDistance.y;
    button.GetComponent <Shadow>().effectDistance = Vector2.zero;
    float gapY = shadowY * 2;
    body.GetComponent <RectTransform>().offsetMax = new Vector2(0, gapY);
    float tempShadowY = 0;

    float delay = 0.5f;
    float t = 0;
    while (t < delay) {
      float tempY = gapY + 10 * (t / delay);
      body.GetComponent <RectTransform>().offsetMax = new Vector2(0, tempY);
      tempShadowY = shadowY * (t / delay);
      button.GetComponent <Shadow>().effectDistance = new Vector2(0, tempShadowY);
      t += Time.deltaTime;
      yield return null;
    }
    body.GetComponent <RectTransform>().offsetMax = Vector2.zero;
    button.GetComponent <Shadow>().effectDistance = new Vector2(0, tempShadowY);
    button.GetComponent <Button>().enabled = true;
  }

  /// <summary>
  /// Updates player 0's stored name and score label, for example after a name change in settings.
  /// </summary>
  public void ChangeName() {
    StaticData.playerNames[0] = StaticData.myName;
    ScorePlayerBody[0].transform.GetChild(1).GetComponent <Text>().text = StaticData.myName;
  }

  //TUTORIAL

  public void ApplyModificationsDuringTutorial() {
    int tutoStep = StaticData.tutorialStep;
    if (tutoStep == 1) {
      PMs[currentPlayerId].MakeTheDicesRolling();
    } else if (tutoStep == 2) {
      figureSelected = 3;
      PMs[0].figureChosen = 3;
      PMs[0].ValidateScoreForThisFigure();
    } else if (tutoStep == 3) {
      // One row per player and one value per figure; -1 leaves that figure open, so player 1 has
      // only figure 2 left for the scripted play below.
      int[][] figureDatas =
          new[] {
            new[] {2, 6, 9, 12, 10, 24, 23, 26, 25, 30, 40, 0, 24},
            new[] {3, 4, -1, 8, 15, 12, 22, 25, 25, 30, 40, 0, 22}
          };

      for (int j = 0; j < 2; j++) {
        for (int i = 0; i < totalFigures; i++) {
          if (figureDatas[j][i] >= 0) {
            Text text = scoreFigurePlayerText[j][i];
            text.text = figureDatas[j][i].ToString();
            text.color = Color.white;
            text.GetComponent <Shadow>().enabled = true;
            ScoreFigurePlayerButton[j][i].GetComponent <Image>().color = blueColorDone;
            PMs[j].figureIsDone[i] = true;
          }
        }
      }
      ScorePlayerBG[0].SetActive(false);
      ScorePlayerBG[1].SetActive(true);
      PMs[0].score = 266;
      scorePlayerText[0].text = 266.ToString();
      PMs[1].score = 206;
      scorePlayerText[1].text = 206.ToString();
      PMs[1].minorScore = 42;
      scorePlayerBonusText[1].text = 42.ToString();

      for (int i = 0; i < totalFigures; i++) {
        ScoreFigurePlayerButton[1][i].GetComponent <Image>().enabled = true;
      }
      BonusPlayerImage[0].SetActive(true);

      // Player 1 becomes current and plays figure 2 as a non-device player with 12 rounds done,
      // which moves the game to its end.
      currentPlayerId = 1;
      PMs[1].isDevicePlayer = false;
      PMs[1].MakeTheDicesRolling();
      figureSelected = 2;
      PMs[1].figureChosen = figureSelected;
      numberOfRoundsDone = 12;
      PMs[1].ValidateScoreForThisFigure();
    } else if (tutoStep == 4) {
      SceneManager.LoadScene("Board");
    }
    else if (tutoStep == 5) {
      firstRoll = true;
      rollCounterText.text = PMs[currentPlayerId].rollsLeft.ToString();
    }
    //FLOW TUTO
    else if (tutoStep == 6) {
      PMs[currentPlayerId].MakeTheDicesRolling();
      rollCounterText.text = PMs[currentPlayerId].rollsLeft.ToString();
      DisplayStatusButton(RollBody, false);
      StartCoroutine(DisplayPlayButton());
    }
    else if (tutoStep == 7) {
      DisplayStatusButton(RollBody, true);
    } else if (tutoStep == 8) {
      DisplayStatusButton(RollBody, false);
      PMs[currentPlayerId].MakeTheDicesRolling();
      rollCounterText.text = PMs[currentPlayerId].rollsLeft.ToString();
    }
    else if (tutoStep == 9) {
      DisplayStatusButton(RollBody, true);
    }
    else if (tutoStep == 10) {
      PMs[currentPlayerId].MakeTheDicesRolling();
      DisplayStatusButton(RollBody, false);
      rollCounterText.text = PMs[currentPlayerId].rollsLeft.ToString();
      ScoreFigurePlayerButton[currentPlayerId][5].GetComponent <Button>().enabled = true;
      tutoManager.ArrowTarget = ScoreFigurePlayerButton[currentPlayerId][5];
    }
    //FREE AT LAST
    else if (tutoStep == 16) {
      StaticData.showTutorial = false;
      isTutorial = false;
      ActionController.SetActive(true);
      paused = false;
      GoToTheNextStep();
    }
  }

  /// <summary>
  /// Does nothing when no SoundManager exists in the scene.
  /// </summary>
  public void PlaySound(string sound, float volume = 1f) {
    if (!SoundManager.instance) return;
    SoundManager.instance.PlaySound(sound, volume);
  }
}
