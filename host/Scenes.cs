// The game's two scenes, "Menu" and "Board", built the way the engine would load them: the game's
// own MonoBehaviours with the links their code expects, buttons wired to the public handlers, the
// panels that open later left inactive, and blank placeholder art and sounds. Everything else is
// blank content that the engine stand-in grows on demand.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds both scenes from code: each builder makes the objects, adds the game's components, fills
/// their public links and wires every button to a handler. Anything not made here is reached
/// through Grow.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Width and height given to every canvas that Canvas() makes: the menu canvas and both board
    /// canvases.
    /// </summary>
    public static float canvasWidth = 400f;
    public static float canvasHeight = 711.5f;

    /// <summary>
    /// Host.Boot calls this before its first LoadScene, so a scene name is known before it is
    /// loaded; each builder runs when the engine loads the scene under that name.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Menu", BuildMenu);
        Engine.RegisterScene("Board", BuildBoard);
    }

    /// <summary>
    /// Order matters: a container exists before the buttons placed in it, and the new-game screen
    /// is made before NewGameButton because that button's lambda captures both its object and its
    /// manager.
    /// </summary>
    static void BuildMenu()
    {
        GameObject canvas = Canvas("Canvas");
        // An inactive holder, so templates under it never show; the analytics prefab is parented
        // here.
        GameObject prefabs = Obj("Prefabs", null, false);
        MenuManager menu = Obj("MenuManager").AddComponent<MenuManager>();
        menu.canvas = canvas.GetComponent<Canvas>();
        menu.TitleContainer = Obj("TitleContainer", canvas);
        menu.DiceContainer = Obj("DiceContainer", canvas);
        menu.GameModeContainer = Obj("GameModeContainer", canvas);
        // Each mode button passes its own number to LaunchGame: 0, 1 or 2. The new-game screen's
        // play button passes 3.
        Btn("TrainingButton", menu.GameModeContainer, () => menu.LaunchGame(0));
        Btn("TwoPlayersButton", menu.GameModeContainer, () => menu.LaunchGame(1));
        Btn("OnlineButton", menu.GameModeContainer, () => menu.LaunchGame(2));
        GameObject newGame = Obj("NewGameContainer", canvas, false);
        NewGameManager newGameManager = NewGameScreen(newGame, menu);
        // Shows the container first, then lets the manager fill it; the container is created
        // inactive at 183.
        Btn("NewGameButton", menu.GameModeContainer, () => { newGame.SetActive(true); newGameManager.PrepareNewGameScreen(); });
        menu.OptionContainer = Obj("OptionContainer", canvas);
        Btn("SettingsButton", menu.OptionContainer, menu.OpenSettingsScreen);
        Btn("StatisticsButton", menu.OptionContainer, menu.OpenStatScreen);
        Btn("RulesButton", menu.OptionContainer, menu.OpenRulesScreen);
        menu.WelcomeBody = Obj("WelcomeBody", canvas, false);
        Obj("WelcomeText", menu.WelcomeBody);
        // Launches the same mode (1) as TwoPlayersButton.
        Btn("WelcomeButton", menu.WelcomeBody, () => menu.LaunchGame(1));
        menu.AdBanner = Obj("AdBanner", canvas);

        // The out parameters write straight into the menu's BG and Body fields. The board builds
        // the same three panels for its ScreenManager.
        menu.SettingsContainer = SettingsPanel(canvas, out menu.SettingsBG, out menu.SettingsBody, menu.CloseSettingsScreen);
        menu.StatContainer = StatPanel(canvas, out menu.StatBG, out menu.StatBody, menu.CloseStatScreen);
        menu.RulesContainer = RulesPanel(canvas, out menu.RulesBG, out menu.RulesBody, menu.CloseRulesScreen);
        menu.BlackBG = Obj("BlackBG", canvas);
        // Blank curves keep these fields from being null; they hold no authored keys.
        menu.MoveWithBounce = new AnimationCurve();
        menu.LeaveWithBounce = new AnimationCurve();

        MusicManager music = Obj("Music").AddComponent<MusicManager>();
        music.gameObject.tag = "Music";
        music.gameObject.AddComponent<AudioSource>();
        // Range(1, 3) yields 1, 2 and 3, so three 90-second clips named "music 1" to "music 3".
        music.clips = Enumerable.Range(1, 3).Select(i => Clip("music " + i, 90f)).ToArray();

        GameObject soundObject = Obj("SoundManager");
        SoundManager sound = soundObject.AddComponent<SoundManager>();
        sound.AS1 = soundObject.AddComponent<AudioSource>();
        sound.AS2 = soundObject.AddComponent<AudioSource>();
        // Reflection fills every public AudioClip field of SoundManager with a 0.3-second clip
        // named after the field, so a new clip field needs no edit here.
        foreach (var field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            field.SetValue(sound, Clip(field.Name, 0.3f));
        }
        // A sound the manager does not name replays the source's clip: the scene gives each one.
        sound.AS1.clip = sound.click;
        // Relies on the loop above having already set sound.click.
        sound.AS2.clip = sound.click;

        Obj("AdManager").AddComponent<AdManager>();
        Analytics analytics = Obj("Analytics").AddComponent<Analytics>();
        // The GAv4 template sits under the inactive Prefabs object.
        analytics.ga_Prefab = Obj("GAv4", prefabs).AddComponent<GoogleAnalyticsV4>();
    }

    /// <summary>
    /// Every lambda captures ng after it has been assigned, so taps reach this screen's manager.
    /// </summary>
    static NewGameManager NewGameScreen(GameObject screen, MenuManager menu)
    {
        NewGameManager ng = screen.AddComponent<NewGameManager>();
        ng.playerText = Obj("PlayerText", screen).AddComponent<Text>();
        ng.PlayerArrowLeft = Btn("PlayerArrowLeft", screen, () => ng.AddOrRemovePlayer(false));
        ng.PlayerArrowRight = Btn("PlayerArrowRight", screen, () => ng.AddOrRemovePlayer(true));
        // Choice returns the body holding the off and on buttons; the manager keeps that body, not
        // the single buttons.
        ng.BotButtonBody = Choice("Bot", screen, ng.EnableOrDisableBot);
        ng.BotDifficultyBody = Obj("BotDifficultyBody", screen);
        ng.difficultyText = Obj("DifficultyText", ng.BotDifficultyBody).AddComponent<Text>();
        Btn("DifficultyLeftButton", ng.BotDifficultyBody, () => ng.IncreaseOrDecreaseBotDifficulty(false));
        Btn("DifficultyRightButton", ng.BotDifficultyBody, () => ng.IncreaseOrDecreaseBotDifficulty(true));
        ng.MultiButtonBody = Choice("Multi", screen, ng.EnableOrDisableMulti);
        ng.MultiModeBody = Obj("MultiModeBody", screen);
        ng.multiModeText = Obj("MultiModeText", ng.MultiModeBody).AddComponent<Text>();
        Btn("MultiModeLeftButton", ng.MultiModeBody, () => ng.ChangeMultiMode(false));
        Btn("MultiModeRightButton", ng.MultiModeBody, () => ng.ChangeMultiMode(true));
        ng.yahtzeeModeText = Obj("YahtzeeModeText", screen).AddComponent<Text>();
        // ConfigureNewGame runs before LaunchGame(3), so the settings are stored before the
        // launch.
        Btn("NewGamePlayButton", screen, () => { ng.ConfigureNewGame(); menu.LaunchGame(3); });
        // Closing only hides the screen; NewGameButton shows it again and prepares it anew.
        Btn("NewGameCloseButton", screen, () => screen.SetActive(false));
        return ng;
    }

    /// <summary>An off choice (child 0) and an on choice (child 1), each a button over a label.</summary>
    static GameObject Choice(string name, GameObject parent, UnityAction<bool> choose)
    {
        GameObject body = Obj(name + "ButtonBody", parent);
        // Each iteration captures its own value of on, so the Off button calls choose(false) and
        // the On button calls choose(true).
        foreach (bool on in new[] { false, true })
        {
            string side = on ? "On" : "Off";
            GameObject button = Btn(name + side + "Button", Obj(name + side, body), () => choose(on));
            // The labels read "off" and "on". For name "Bot", the on label's path is
            // BotButtonBody/BotOn/BotOnButton/BotOnLabel.
            Obj(name + side + "Label", button).AddComponent<Text>().text = side.ToLower();
        }
        return body;
    }

    /// <summary>
    /// The main canvas carries the ScreenManager; the second canvas carries the tutorial. Panels
    /// and the tutorial are built last, at 347 and 348, because they take gm and the dice manager
    /// as arguments.
    /// </summary>
    static void BuildBoard()
    {
        GameObject csObject = Canvas("Canvas");
        GameObject ctObject = Canvas("TutorialCanvas");
        GameObject prefabs = Obj("Prefabs", null, false);
        Camera cam = Obj("Main Camera").AddComponent<Camera>();
        ScreenManager screen = csObject.AddComponent<ScreenManager>();
        GameObject gmObject = Obj("GameManager");
        gmObject.tag = "GameController";
        GameManager gm = gmObject.AddComponent<GameManager>();
        gm.cs = csObject.GetComponent<Canvas>();
        gm.ct = ctObject.GetComponent<Canvas>();
        gm.cam = cam;
        gm.MoveWithBounce = new AnimationCurve();
        gm.LeaveWithBounce = new AnimationCurve();
        gm.ScaleYahtzee = new AnimationCurve();
        gm.Bounce = new AnimationCurve();
        gm.IncreaseRegular = new AnimationCurve();

        gm.TopMenuContainer = Obj("TopMenuContainer", csObject);
        // The top bar passes false to GoToMenu; the end screen's menu button passes true.
        gm.TopMenuHomeButton = Btn("TopMenuHomeButton", gm.TopMenuContainer, () => gm.GoToMenu(false));
        gm.TopMenuOptionButton = Btn("TopMenuOptionButton", gm.TopMenuContainer, screen.OpenOptionsScreen);
        gm.ScoreContainer = Obj("ScoreContainer", csObject);
        // For i = 0 and 1, reaches child 3 of child i of child 1 and hides it. That is one mark
        // per player in the two-player layout.
        for (int i = 0; i < 2; i++) { Grow(gm.ScoreContainer, "1/" + i + "/3").SetActive(false); }

        gm.ChartController = Obj("ChartController", csObject);
        gm.TitlePlayerContainer = Obj("TitlePlayerContainer", gm.ChartController);
        for (int i = 0; i < 2; i++) { Grow(gm.TitlePlayerContainer, "1/" + i + "/1"); }
        gm.MinorChartContainer = Obj("MinorChartContainer", gm.ChartController);
        gm.MinorChartBody = Obj("MinorChartBody", gm.MinorChartContainer);
        gm.MajorChartContainer = Obj("MajorChartContainer", gm.ChartController);
        gm.MajorChartBody = Obj("MajorChartBody", gm.MajorChartContainer);
        // One container per figure. The first numberOfMinorFigures go under the minor chart body,
        // the rest under the major one. For example, with 13 figures and 6 minor ones,
        // FigureContainer0 to 5 are minor and 6 to 12 major. Host paths such as
        // FigureContainer12/0/0 use these names.
        gm.FigureContainer = Enumerable.Range(0, StaticData.totalFigures)
            .Select(i => Obj("FigureContainer" + i, i < StaticData.numberOfMinorFigures ? gm.MinorChartBody : gm.MajorChartBody)).ToArray();
        // Index 0 is the one-player prefab and index 1 the two-player one.
        gm.FigurePlayerPrefab = new[] { FigurePrefab(prefabs, 1), FigurePrefab(prefabs, 2) };
        gm.BonusContainer = Obj("BonusContainer", gm.ChartController);
        gm.BonusBody = Obj("BonusBody", gm.BonusContainer);
        // Layout n holds n + 1 player bodies. The loops hide 0/0/3, then 1/0/3 and 1/1/3: one mark
        // per player in each layout.
        for (int n = 0; n < 2; n++)
        {
            for (int i = 0; i <= n; i++) { Grow(gm.BonusBody, n + "/" + i + "/3").SetActive(false); }
        }
        // One layout per player count; the game shows the one it uses.
        foreach (GameObject layouts in new[] { gm.ScoreContainer, gm.TitlePlayerContainer, gm.BonusBody })
        {
            // This runs after the Grow calls above, so the layouts grown there are hidden too. The
            // deeper objects they hid stay inactive.
            foreach (Transform layout in layouts.transform) { layout.gameObject.SetActive(false); }
        }

        gm.DiceController = Obj("DiceController", csObject);
        gm.DiceController.tag = "Dice";
        DiceManager dice = gm.DiceController.AddComponent<DiceManager>();
        GameObject diceBody = Grow(gm.DiceController, "1");
        dice.fromSideToSide = new AnimationCurve();
        // Each die gets its own index i, so tapping Dice2 locks or unlocks die 2. There are
        // numberOfDices dice, all under child 1 of the controller.
        dice.Dice = Enumerable.Range(0, StaticData.numberOfDices).Select(i => Btn("Dice" + i, diceBody, () => dice.LockOrUnlockThisDice(i))).ToArray();
        // Each die's child 1 gets a "kept" image. It starts disabled, so no die shows as kept.
        foreach (GameObject die in dice.Dice) { Art(Grow(die, "1"), "kept").GetComponent<Image>().enabled = false; }
        // Texture set 0 is white and set 1 is black.
        dice.spritesForThisDiceTexture = new[] { DiceSprites("white"), DiceSprites("black") };

        gm.ActionController = Obj("ActionController", csObject);
        gm.RollContainer = Obj("RollContainer", gm.ActionController);
        gm.RollBody = Obj("RollBody", gm.RollContainer);
        gm.RollButton = Btn("RollButton", gm.RollBody, gm.RollButtonPressed);
        gm.rollCounterText = Obj("RollCounter", gm.RollBody).AddComponent<Text>();
        // Only the roll action is shown at first; the play container starts inactive.
        gm.PlayContainer = Obj("PlayContainer", gm.ActionController, false);
        gm.PlayBody = Obj("PlayBody", gm.PlayContainer);
        gm.PlayButton = Btn("PlayButton", gm.PlayBody, gm.PlayButtonPressed);

        gm.ParticlesController = Obj("ParticlesController", csObject);
        // The particle template lives under the inactive Prefabs holder. Both emitters and the end
        // screen's emitter get it as their prefab.
        GameObject particle = Obj("Particle", prefabs);
        Art(Obj("Star", particle), "star");
        for (int i = 0; i < 2; i++) { Emitter("Particles" + i, gm.ParticlesController, particle).SetActive(false); }

        gm.YahtzeeAnimationContainer = Obj("YahtzeeAnimationContainer", csObject, false);
        Obj("YahtzeeBG", gm.YahtzeeAnimationContainer);
        Obj("YahtzeeParticles", gm.YahtzeeAnimationContainer);
        gm.yatzyAnim = Obj("YahtzeeLetters", gm.YahtzeeAnimationContainer).AddComponent<YaztyAnim>();
        // Fifty frames, named "yatzy frame 1" to "yatzy frame 50".
        gm.yatzyAnim.sprites = Enumerable.Range(1, 50).Select(i => Sprite("yatzy frame " + i)).ToArray();
        // The frame image starts disabled, so nothing is drawn until the animation enables it.
        Obj("YahtzeeLettersImage", gm.yatzyAnim.gameObject).AddComponent<Image>().enabled = false;

        gm.InfoPlayerController = Obj("InfoPlayerController", csObject, false);
        Obj("InfoPlayerBody", gm.InfoPlayerController);

        gm.OpponentDiceContainer = Obj("OpponentDiceContainer", csObject, false);
        gm.OpponentDiceBody = Obj("OpponentDiceBody", gm.OpponentDiceContainer);
        gm.WaitingContainer = Obj("WaitingContainer", csObject, false);
        gm.WaitingBG = Obj("WaitingBG", gm.WaitingContainer);
        gm.WaitingBody = Obj("WaitingBody", gm.WaitingContainer);
        Art(Obj("WaitingImage", gm.WaitingBody), "spinner");
        Obj("WaitingText", gm.WaitingBody).AddComponent<Text>().text = "Opponent is playing";

        ScreenPanels(screen, gm, csObject, cam, particle);
        Tutorial(ctObject.AddComponent<TutorialManager>(), gm, dice, screen, cam, ctObject);
    }

    static void ScreenPanels(ScreenManager screen, GameManager gm, GameObject cs, Camera cam, GameObject particle)
    {
        screen.cam = cam;
        screen.MoveWithBounce = new AnimationCurve();
        screen.LeaveWithBounce = new AnimationCurve();
        screen.MoveRegular = new AnimationCurve();
        screen.AppearWithBounce = new AnimationCurve();

        screen.EndGameContainer = Obj("EndGameContainer", cs, false);
        screen.EndGameBG = Obj("EndGameBG", screen.EndGameContainer);
        screen.EndGameBody = Obj("EndGameBody", screen.EndGameContainer);
        screen.ResultsBody = Obj("ResultsBody", screen.EndGameBody);
        // Index 0 is the one-player results and index 1 the two-player results; both start hidden.
        screen.PlayerBody = new[] { Obj("OnePlayerResults", screen.ResultsBody, false), Obj("TwoPlayersResults", screen.ResultsBody, false) };
        screen.Dialog = Obj("Dialog", screen.EndGameBody);
        screen.ButtonBody = Obj("EndButtons", screen.EndGameBody);
        Btn("EndCloseButton", screen.ButtonBody, screen.CloseEndGameScreen);
        Btn("EndReplayButton", screen.ButtonBody, gm.GoToTheSameGame);
        Btn("EndMenuButton", screen.ButtonBody, () => gm.GoToMenu(true));

        screen.OptionsContainer = Obj("OptionsContainer", cs, false);
        screen.OptionsBody = Obj("OptionsBody", screen.OptionsContainer);
        // Only Resume passes true to CloseOptionsScreen. Every other options button passes false,
        // then runs its own action.
        Btn("OptionsResumeButton", screen.OptionsBody, () => screen.CloseOptionsScreen(true));
        Btn("OptionsSettingsButton", screen.OptionsBody, () => { screen.CloseOptionsScreen(false); screen.OpenSettingsScreen(); });
        Btn("OptionsStatisticsButton", screen.OptionsBody, () => { screen.CloseOptionsScreen(false); screen.OpenStatScreen(); });
        Btn("OptionsRulesButton", screen.OptionsBody, () => { screen.CloseOptionsScreen(false); screen.OpenRulesScreen(); });
        Btn("OptionsReplayButton", screen.OptionsBody, () => { screen.CloseOptionsScreen(false); screen.RelaunchThisGame(); });
        Btn("OptionsHomeButton", screen.OptionsBody, () => { screen.CloseOptionsScreen(false); gm.GoToMenu(false); });
        screen.OptionsButtonImage = Obj("OptionsButtonImage", screen.OptionsContainer);

        screen.SettingsContainer = SettingsPanel(cs, out screen.SettingsBG, out screen.SettingsBody, screen.CloseSettingsScreen);
        screen.RulesContainer = RulesPanel(cs, out screen.RulesBG, out screen.RulesBody, screen.CloseRulesScreen);
        screen.StatContainer = StatPanel(cs, out screen.StatBG, out screen.StatBody, screen.CloseStatScreen);

        screen.LeavingContainer = Obj("LeavingContainer", cs, false);
        screen.LeavingBG = Obj("LeavingBG", screen.LeavingContainer);
        screen.LeavingBody = Obj("LeavingBody", screen.LeavingContainer);
        // LeaveButton passes false and StayButton passes true.
        Btn("LeaveButton", screen.LeavingBody, () => screen.CloseLeavingScreen(false));
        Btn("StayButton", screen.LeavingBody, () => screen.CloseLeavingScreen(true));

        screen.LostTimeContainer = Obj("LostTimeContainer", cs, false);
        screen.LostTimeBG = Obj("LostTimeBG", screen.LostTimeContainer);
        screen.LostTimeBody = Obj("LostTimeBody", screen.LostTimeContainer);
        Btn("TimeReplayButton", screen.LostTimeBody, () => screen.CloseLostTimeScreen(true));
        Btn("TimeMenuButton", screen.LostTimeBody, () => screen.CloseLostTimeScreen(false));

        screen.ParticlesBody = Emitter("EndParticles", cs, particle);
        screen.ParticlesBody.SetActive(false);
        screen.WaitingBG = Obj("ScreenWaitingBG", cs, false);
        screen.OnlineContainer = Obj("OnlineContainer", cs, false);
        screen.OnlineBody = Obj("OnlineBody", screen.OnlineContainer);
        Art(Obj("OnlineLoading", screen.OnlineBody), "spinner");
        Obj("OnlineText", screen.OnlineBody).AddComponent<Text>().text = "Looking for an opponent";
        // Made active, unlike the hidden panels above it.
        screen.BlackBG = Obj("BlackBG", cs);
    }

    /// <summary>
    /// Links the tutorial to the managers and controllers already built on the main canvas. Every
    /// tutorial container, arrow and background starts inactive.
    /// </summary>
    static void Tutorial(TutorialManager tuto, GameManager gm, DiceManager dice, ScreenManager screen, Camera cam, GameObject ct)
    {
        tuto.cam = cam;
        tuto.gameManager = gm;
        tuto.diceManager = dice;
        tuto.screenManager = screen;
        tuto.ActionController = gm.ActionController;
        tuto.DiceController = gm.DiceController;
        tuto.BounceManyTimes = new AnimationCurve();
        tuto.Tutorial1Container = Obj("Tutorial1Container", ct, false);
        tuto.Tutorial1BG = Obj("Tutorial1BG", tuto.Tutorial1Container);
        tuto.Tutorial1BlueBG = Obj("Tutorial1BlueBG", tuto.Tutorial1Container);
        tuto.Tutorial1Body = Obj("Tutorial1Body", tuto.Tutorial1Container);
        tuto.DiceBody = Obj("TutorialDiceBody", tuto.Tutorial1Container);
        tuto.Tutorial2Container = Obj("Tutorial2Container", ct, false);
        tuto.Tutorial2BG = Obj("Tutorial2BG", tuto.Tutorial2Container);
        tuto.Tutorial2Body = Obj("Tutorial2Body", tuto.Tutorial2Container);
        Obj("Tutorial2Text", tuto.Tutorial2Body).AddComponent<Text>();
        // The yes and no answers start hidden inside the second tutorial body.
        GameObject answers = Obj("TutorialAnswers", tuto.Tutorial2Body, false);
        Btn("TutoYesButton", answers, () => tuto.ManageTutorial(true));
        Btn("TutoNoButton", answers, () => tuto.ManageTutorial(false));
        tuto.Tuto1Button = TutoButton("Tuto1Button", ct, tuto);
        tuto.Tuto2Button = TutoButton("Tuto2Button", ct, tuto);
        tuto.TutoArrow1 = Arrow("TutoArrow1", ct);
        tuto.TutoArrow2 = Arrow("TutoArrow2", ct);
        tuto.BigBlackBG = Obj("BigBlackBG", ct, false);
    }

    /// <summary>
    /// Builds name → nameBody (a button calling ManageTutorial(false)) → nameLabel (an empty Text).
    /// The outer object starts inactive.
    /// </summary>
    static GameObject TutoButton(string name, GameObject parent, TutorialManager tuto)
    {
        GameObject button = Obj(name, parent, false);
        Obj(name + "Label", Btn(name + "Body", button, () => tuto.ManageTutorial(false))).AddComponent<Text>();
        return button;
    }

    static GameObject Arrow(string name, GameObject parent)
    {
        // Art returns the same object, so the arrow carries both the image and the bounce.
        GameObject arrow = Art(Obj(name, parent, false), "arrow");
        // Disabled, so its Update does not move the arrow until something enables it.
        arrow.AddComponent<ArrowBounce>().enabled = false;
        return arrow;
    }

    /// <summary>
    /// Shared by both scenes; the caller passes its own close handler.
    /// </summary>
    static GameObject SettingsPanel(GameObject canvas, out GameObject bg, out GameObject body, UnityAction close)
    {
        GameObject container = Panel("Settings", canvas, out bg, out body);
        SettingsManager settings = container.AddComponent<SettingsManager>();
        settings.musicOn = Sprite("music on");
        settings.musicOff = Sprite("music off");
        settings.soundOn = Sprite("sound on");
        settings.soundOff = Sprite("sound off");
        // The button's own Image is the one Art added, so it shows the on sprites at first.
        settings.musicImage = Btn("MusicButton", body, settings.ToggleMusic).GetComponent<Image>();
        settings.musicImage.sprite = settings.musicOn;
        settings.soundImage = Btn("SoundButton", body, settings.ToggleSound).GetComponent<Image>();
        settings.soundImage.sprite = settings.soundOn;
        settings.inputField = Obj("NameField", body).AddComponent<InputField>();
        settings.inputField.placeholder = Obj("NamePlaceholder", settings.inputField.gameObject).AddComponent<Text>();
        // The typed text is ignored here. Host's type command sets the field's text and invokes
        // onEndEdit, which calls NameHasBeenChanged.
        settings.inputField.onEndEdit.AddListener(text => settings.NameHasBeenChanged());
        Btn("CloseSettingsButton", body, close);
        return container;
    }

    static GameObject StatPanel(GameObject canvas, out GameObject bg, out GameObject body, UnityAction close)
    {
        GameObject container = Panel("Stat", canvas, out bg, out body);
        StatisticsManager stats = container.AddComponent<StatisticsManager>();
        stats.DataTitleBody = Obj("DataTitleBody", body);
        stats.TrainingBody = Obj("TrainingBody", body);
        stats.TrainingNumbers = Obj("TrainingNumbers", stats.TrainingBody);
        stats.MultiBody = Obj("MultiBody", body);
        stats.MultiNumbers = Obj("MultiNumbers", stats.MultiBody);
        Btn("CloseStatButton", body, close);
        return container;
    }

    static GameObject RulesPanel(GameObject canvas, out GameObject bg, out GameObject body, UnityAction close)
    {
        GameObject container = Panel("Rules", canvas, out bg, out body);
        RulesManager rules = container.AddComponent<RulesManager>();
        rules.CorpusBody = Obj("CorpusBody", body);
        rules.DotsBody = Obj("DotsBody", body);
        // Four rule pages, with sprites "rules page 1" to "rules page 4", and one dot per page.
        for (int i = 1; i <= 4; i++)
        {
            Art(Obj("RulesPage" + i, rules.CorpusBody), "rules page " + i);
            Art(Obj("Dot" + i, rules.DotsBody), "dot");
        }
        // The left arrow passes false and the right arrow passes true.
        rules.LeftButton = Btn("RulesLeftButton", body, () => rules.ArrowClickedOn(false));
        rules.RightButton = Btn("RulesRightButton", body, () => rules.ArrowClickedOn(true));
        Btn("CloseRulesButton", body, close);
        return container;
    }

    /// <summary>A panel that opens later: its container, background and body.</summary>
    static GameObject Panel(string name, GameObject canvas, out GameObject bg, out GameObject body)
    {
        // Only the container is inactive. Its background and body are active, so both show once
        // the container is activated. Name "Settings" gives SettingsContainer, SettingsBG and
        // SettingsBody.
        GameObject container = Obj(name + "Container", canvas, false);
        bg = Obj(name + "BG", container);
        body = Obj(name + "Body", container);
        return container;
    }

    /// <summary>The figure square prefab for one or two players: per player a body whose child 0
    /// is the square (its score text inside), child 1 the selection shadow and child 3 the
    /// last-played circle; then the figure's label (one player) and the five-of-a-kind marks.</summary>
    static GameObject FigurePrefab(GameObject prefabs, int players)
    {
        GameObject prefab = Obj("FigurePlayer" + players, prefabs);
        for (int i = 0; i < players; i++)
        {
            // The body is named by player index ("0", "1"). Its children, in order, are Square
            // (0), Shadow (1), Mark (2) and Circle (3).
            GameObject body = Obj(i.ToString(), prefab);
            Obj("Score", Obj("Square", body).AddComponent<Image>().gameObject).AddComponent<Text>();
            Obj("Shadow", body, false);
            Obj("Mark", body);
            Obj("Circle", body, false);
        }
        // Hides the first two children of the prefab's child 2. With two players, children 0 and 1
        // are the player bodies, so child 2 follows them.
        for (int i = 0; i < 2; i++) { Grow(prefab, "2/" + i).SetActive(false); }
        return prefab;
    }

    static GameObject Emitter(string name, GameObject parent, GameObject particle)
    {
        GameObject emitter = Obj(name, parent);
        // The emitter keeps a reference to the shared particle template.
        emitter.AddComponent<ParticleEmitterCustom>().particlePrefab = particle;
        return emitter;
    }

    /// <summary>Per texture, 420 roll frames and the six faces, named after the face.</summary>
    static DiceManager.SpriteArray DiceSprites(string texture)
    {
        // Roll frames are indexed 0 to 419. Faces 1 to 6 sit at indexes 0 to 5, so
        // staticSprites[k] is the face with k + 1 pips.
        return new DiceManager.SpriteArray
        {
            multiSprites = Enumerable.Range(0, 420).Select(i => Sprite(texture + " roll " + i)).ToArray(),
            staticSprites = Enumerable.Range(1, 6).Select(i => Sprite(texture + " face " + i)).ToArray()
        };
    }

    static GameObject Canvas(string name)
    {
        GameObject canvas = Obj(name);
        canvas.AddComponent<Canvas>();
        // The size comes from the static fields above, so every canvas gets the same size.
        canvas.transform.sizeDelta = new Vector2(canvasWidth, canvasHeight);
        return canvas;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // Parents first, then sets the active flag. An active child under an inactive parent stays
        // hidden until the parent is shown.
        if (parent != null) { go.transform.SetParent(parent.transform); }
        go.SetActive(active);
        return go;
    }

    /// <summary>A button: its art (a placeholder named after it) and the call the scene gives it.</summary>
    static GameObject Btn(string name, GameObject parent, UnityAction onClick)
    {
        // The image's sprite carries the button's name. Host taps a button only while this image
        // is enabled, so disabling it blocks taps.
        GameObject go = Art(Obj(name, parent), name);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    static GameObject Art(GameObject go, string sprite)
    {
        // Makes a new placeholder sprite and returns the same object, so calls chain as in Btn and
        // Arrow.
        go.AddComponent<Image>().sprite = Sprite(sprite);
        return go;
    }

    /// <summary>The object at a path of child indexes, grown as blank content.</summary>
    static GameObject Grow(GameObject root, string path)
    {
        // Each segment is a child index. "1/0/3" walks child 1, then that child's child 0, then
        // child 3. A segment that is not a number makes int.Parse throw.
        Transform t = root.transform;
        foreach (string index in path.Split('/')) { t = t.GetChild(int.Parse(index)); }
        return t.gameObject;
    }

    /// <summary>
    /// A new sprite on each call, with only its name set. Host's show command prints that name in
    /// brackets.
    /// </summary>
    static Sprite Sprite(string name) { return new Sprite { name = name }; }

    /// <summary>
    /// Mono at 44100 Hz, with samples = seconds × 44100 truncated to an int: 0.3 s gives 13230
    /// samples and 90 s gives 3969000.
    /// </summary>
    static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }
}
