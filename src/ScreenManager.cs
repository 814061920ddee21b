using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
/*
 * This script manages the screens and their opening and closing animations.
 * It belongs to the "GameManager" Object.
 */
public class ScreenManager : MonoBehaviour
{
    //-----------------------------------------//
    //              PUBLIC VAR                 //
    //-----------------------------------------//
    private GameManager gameManager;
    public Camera cam;
    public GameObject[] PlayerBody; //The xN player(s)
    public GameObject EndGameContainer; //Screen displayed at end of the game
    public GameObject EndGameBG; //The BG of the end game screen
    public GameObject EndGameBody; //The body of the end game screen
    public GameObject ResultsBody; //The body of the results of the end game screen
    public GameObject Dialog; //To display the results
    public GameObject ButtonBody; //Movable part on the end screen
    public GameObject OptionsContainer; //Screen displayed when options are opened
    public GameObject OptionsBody; //To open or close the options screen
    public GameObject OptionsButtonImage; //The background of the options button
    public GameObject SettingsContainer; //Screen displayed when settings are open
    public GameObject SettingsBG; //BG of the settings screen
    public GameObject SettingsBody; //Body of the settings screen
    public GameObject RulesContainer; //Screen displayed when rules are open
    public GameObject RulesBG; //BG of the rules screen
    public GameObject RulesBody; //Body of the rules screen
    public GameObject StatContainer; //Screen displayed when stats are open
    public GameObject StatBG; //BG of the stats screen
    public GameObject StatBody; //Body of the stats screen
    public GameObject LeavingContainer; //Screen displayed when player leave the game
    public GameObject LeavingBG; //BG of the leaving screen
    public GameObject LeavingBody; //Body of the leaving screen
    public GameObject LostTimeContainer; //Screen displayed when connection time is up
    public GameObject LostTimeBG; //BG of screen
    public GameObject LostTimeBody; //Body of screen
    public GameObject ParticlesBody; //Object that contains the particle generator
    public GameObject WaitingBG; //To darken background and wait for player
    public GameObject OnlineContainer; //Displayed when we have to wait during online mode
    public GameObject OnlineBody; //To open and close text in this screen
    public GameObject BlackBG; //To hide GameObject from start (black screen)
    //Animation curve to move the body with a bounce
    public AnimationCurve MoveWithBounce;
    //Animation curve to move the body without a bounce
    public AnimationCurve LeaveWithBounce;
    //Animation curve for the "scale appear" animation
    public AnimationCurve MoveRegular;
    //Animation curve to appear with a bounce
    public AnimationCurve AppearWithBounce;

    //-----------------------------------------//
    //              PRIVATE VAR                //
    //-----------------------------------------//
    //Lighting GameObjects of the score of players in end game screen
    private GameObject[] PlayerScore;
    //Texts of the Online screen, to animate it
    private GameObject OnlineText;
    private GameObject OnlineLoading;
    //To store the name of players
    private Text[] playerNameText;
    //To store the scores of players
    private Text[] playerScoreText;
    //Number of players
    private int numberOfPlayers;
    //True when there is a win to particle
    private bool showParticles;
    private bool animIsDone = true; //True when opening or closing screen has been done
    private bool animScoreIsDone = true;
    private bool showNames = true;
    private bool redo; //True when player asks to play again in the middle of a game
    //To save the name that is entered in Settings screen
    private string tempName;

    private void Awake()
    {
        // Depends on child order: child 0 is the loading icon and child 1 is the text.
        OnlineLoading = OnlineBody.transform.GetChild(0).gameObject;
        OnlineText = OnlineBody.transform.GetChild(1).gameObject;
    }

    // Use this for initialization
    void Start()
    {
        InitializeScreenManager();

        // The black cover is shown at start and fades out over 0.5 s once the references are set.
        BlackBG.SetActive(true);
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(BlackBG, false, 0, 0.5f));
    }

    private void InitializeScreenManager()
    {
        gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
        numberOfPlayers = StaticData.numberOfPlayers;

        // Prepares 40 particles once, so a win only needs to activate them.
        ParticlesBody.GetComponent<ParticleEmitterCustom>().PrepareBurstEmitter(40);

        PlayerScore = new GameObject[numberOfPlayers];
        playerScoreText = new Text[numberOfPlayers];

        // Each entry of PlayerBody is the layout for one player count. numberOfPlayers must be at
        // least 1 and no larger than the array length.
        GameObject PlayerContainer = PlayerBody[numberOfPlayers - 1];
        PlayerContainer.SetActive(true);

        //If there is only one Player, do not display the name!
        if (numberOfPlayers == 1)
        {
            // With a single player, playerNameText is never created, so every use of it must be
            // guarded by showNames.
            showNames = false;
        }

        for (int i = 0; i < numberOfPlayers; i++)
        {
            // Each child of the container is one player's score block. Child 1 holds the score
            // text and child 2 holds the name text.
            PlayerScore[i] = PlayerContainer.transform.GetChild(i).gameObject;

            playerScoreText[i] = PlayerScore[i].transform.GetChild(1).GetComponent<Text>();
            
        }
        if(showNames)
        {
            playerNameText = new Text[numberOfPlayers];
            for (int i = 0; i < numberOfPlayers; i++)
            {
                playerNameText[i] = PlayerContainer.transform.GetChild(i).transform.GetChild(2).GetComponent<Text>();
            }
        }
    }

    /*
     * We have to resizes some items that are not handle directly by the canvas scaler.
     * We must use aspect ratio to calculate. Also, some item must be placed right after an other,
     * we calculate their position here.
     */
    public void AdaptSizePositionOfScreenObjects(float scale, GameObject OptionButton)
    {
        Vector3 screenValue = new Vector3(scale, scale, 1);

        //Resizes
        LeavingBody.GetComponent<RectTransform>().localScale = screenValue;
        OptionsBody.GetComponent<RectTransform>().localScale = screenValue;
        SettingsBody.GetComponent<RectTransform>().localScale = screenValue;
        StatBody.GetComponent<RectTransform>().localScale = screenValue;
        OnlineLoading.GetComponent<RectTransform>().localScale = screenValue;
        OnlineText.GetComponent<RectTransform>().localScale = screenValue;
        LostTimeBody.GetComponent<RectTransform>().localScale = screenValue;
        RulesBody.GetComponent<RectTransform>().localScale = screenValue;

        //Calculate the options button image position and size to match the button
        Vector3 ScreenPosition = cam.WorldToScreenPoint(cam.ScreenToWorldPoint(OptionButton.transform.position));
        Vector3 Buttonposition = OptionsButtonImage.transform.position;
        Buttonposition.y = ScreenPosition.y;
        OptionsButtonImage.transform.position = Buttonposition;

        float sizeButton = OptionButton.GetComponent<RectTransform>().sizeDelta.x;
        // The image is square to the button's width, minus 2 units in height.
        OptionsButtonImage.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeButton, sizeButton - 2);

        //Resizes
        EndGameBody.GetComponent<RectTransform>().localScale = new Vector3(scale, scale, 1);

        //Just to adapt the game screen if the ad is always visible
        if (StaticData.bannerLoaded)
        {
            Vector2 temp = EndGameBody.GetComponent<RectTransform>().offsetMin;
            // With a banner shown, the end game body's bottom edge is raised to 30 to stay clear
            // of it.
            temp.y = 30;
            EndGameBody.GetComponent<RectTransform>().offsetMin = temp;

        }
    }

    /*
     * Display waiting background screen during transition from one game to another
     */
    public void WaitingBGFadeInOrOut(bool fadein, float s)
    {
        // Fading in targets full opacity and fading out targets zero.
        float alpha = 0;
        if (fadein)
        {
            alpha = 1;
        }
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(WaitingBG, fadein, alpha, s));
    }

    /*
     * Will be called at beginning of the animation to open the end game screen
     */
    public void OpenEndGameScreen(List<int> results)
    {
        animIsDone = false;
        PrepareEndGameScreen(results);
        StartCoroutine(DisplayEndGameScreen(results));
    }

    /*
     * The coroutine to animate the ouverture of the end game screen
     */
    IEnumerator DisplayEndGameScreen(List<int> results)
    {
        EndGameBG.SetActive(false);
        Dialog.SetActive(false);
        ButtonBody.SetActive(false);

        EndGameContainer.SetActive(true);
        for (int i = 0; i < numberOfPlayers; i++)
        {
            PlayerScore[i].SetActive(false);
        }

        // The end game background fades in over 0.8 s, and the scores start after 0.6 s, so the
        // two overlap.
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(EndGameBG, true, 1, 0.8f));

        yield return new WaitForSeconds(0.6f);//Wait sequentially

        //We animate the display of the score or the winner here
        if (numberOfPlayers == 1)
        {
            playerScoreText[0].enabled = false;


            Vector2 anchoredP0 = PlayerScore[0].GetComponent<RectTransform>().anchoredPosition;

            // The single score drops in from y = 700 to its layout position.
            PlayerScore[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 700);
            PlayerScore[0].SetActive(true);

            StartCoroutine(StaticMove.MoveUIObjectFromAToB(PlayerScore[0], anchoredP0, MoveRegular, 0.5f));
        }
        else if (numberOfPlayers == 2)
        {
            Vector2[] anchoredP = new Vector2[2];
            for (int i = 0; i < 2; i++)
            {
                playerScoreText[i].enabled = false;

                anchoredP[i] = PlayerScore[i].GetComponent<RectTransform>().anchoredPosition;

                // Player 0 starts at x = -400 and player 1 at x = 400. Each slides to its layout
                // position on its own row.
                PlayerScore[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(-400 + 800 * i, anchoredP[i].y);
                PlayerScore[i].SetActive(true);

                StartCoroutine(StaticMove.MoveUIObjectFromAToB(PlayerScore[i], anchoredP[i], MoveRegular, 0.5f));
            }
        }

        yield return new WaitForSeconds(0.5f);

        animScoreIsDone = false;
        for (int i = 0; i < numberOfPlayers; i++)
        {
            // The text is cleared before it is re-enabled so the last round's score does not
            // flash.
            playerScoreText[i].text = string.Empty;
            playerScoreText[i].enabled = true;
            StartCoroutine(ScorePlayerAnimation(i, playerScoreText[i], results[i]));
        }

        // One click sound every 0.05 s while player 0's score is still counting.
        while (!animScoreIsDone)
        {
            PlaySound("click");
            yield return new WaitForSeconds(0.05f);
        }

        if (showParticles)
        {
            yield return new WaitForSeconds(0.2f);
            // The win sound is muted in the tutorial, but the particles still play.
            if (!StaticData.showTutorial)
            {
                PlaySound("win");
            }
            ParticlesBody.SetActive(true);
            ParticlesBody.GetComponent<ParticleEmitterCustom>().ActivatePreparedParticles(2);
            // PrepareEndGameScreen only ever sets this flag to true, so it is cleared here to stop
            // the next round from showing particles without a win.
            showParticles = false;
        }

        yield return new WaitForSeconds(0.3f);

        // Starts from zero scale so the dialog grows in with a bounce.
        Dialog.GetComponent<RectTransform>().localScale = Vector3.zero;
        Dialog.SetActive(true);

        StartCoroutine(StaticMove.ChangeUIObjectScale(Dialog, 1f, AppearWithBounce, 0.6f, false));

        Vector2 buttonPos = ButtonBody.GetComponent<RectTransform>().anchoredPosition;
        // The buttons are parked at y = -700 and slide up to their layout position after 1 s.
        ButtonBody.GetComponent<RectTransform>().anchoredPosition = new Vector2(buttonPos.x, -700);
        ButtonBody.SetActive(true);

        //The buttons are hidden during the tutorial
        if(StaticData.showTutorial)
        {
            // Hidden again right after activation, so the slide-up coroutine still runs but shows
            // nothing in the tutorial.
            ButtonBody.SetActive(false);
        }

        yield return new WaitForSeconds(1f);

        StartCoroutine(StaticMove.MoveUIObjectFromAToB(ButtonBody, buttonPos, MoveRegular, 0.7f));

        yield return new WaitForSeconds(0.7f);

        // Close requests are ignored until the buttons have finished arriving.
        animIsDone = true;

    }

    /*
     * The animation of the score
     */
    IEnumerator ScorePlayerAnimation(int i, Text text, int score)
    {
        float shown = 0;
        // A score above 100 starts counting from 100 instead of 0, one step per frame. A score of
        // 250 shows 100 to 249 over 150 frames, and a score of 80 shows 0 to 79 over 80 frames.
        if (score > 100)//Text not limited in this case
        {
            shown = 100;
        }
        // During the tutorial the start equals the score, so the loop is skipped and the final
        // score appears at once.
        if (StaticData.showTutorial)
        {
            shown = score;
        }

        StartCoroutine(gameManager.BounceTheGameObject(text.gameObject, 0.3f));

        while (shown < score)
        {
            text.text = shown.ToString();
            shown++;
            yield return new WaitForEndOfFrame();
        }

        text.text = score.ToString();

        // Only player 0's counter raises this flag, so the click loop and the rest of the sequence
        // go on while other players' counters may still be running.
        if (i == 0)
        {
            animScoreIsDone = true;
        }
    }


    /*
     * Just prepare the results before displaying end game screen
     */
    private void PrepareEndGameScreen(List<int> results)
    {
        int winner = -1;
        for (int i = 0; i < numberOfPlayers; i++)
        {
            if (showNames)
            {
                playerNameText[i].text = StaticData.playerNames[i];
            }
        }

        string sentence = string.Empty;

        int gameModeint = 0;
        //0 = DeviceBest, 1 = OnlineBest
        if (StaticData.gameMode == "online")
        {
            gameModeint = 1;
        }

        if (numberOfPlayers == 1)
        {
            // The score is placed between two fixed sentence parts. A new best score replaces the
            // whole sentence.
            sentence = StaticLangage.winSentence[0] + results[0].ToString() + StaticLangage.winSentence[1];

            // bestScore is indexed by mode: 0 for device, 1 for online. The best score is compared
            // before anything here updates it.
            if (results[0] > StaticData.bestScore[gameModeint])
            {
                showParticles = true;
                sentence = StaticLangage.winSentence[7];
            }
        }
        else if (numberOfPlayers == 2)
        {
            // With equal scores neither branch runs, so winner stays -1.
            if (results[0] > results[1])
            {
                winner = 0;
            }
            else if (results[1] > results[0])
            {
                winner = 1;
            }

            if (StaticData.gameMode == "tutorial")
            {
                sentence = StaticLangage.winSentence[2] + (winner + 1).ToString() + StaticLangage.winSentence[3];
                if (winner == -1)
                {
                    sentence = StaticLangage.winSentence[6];
                }
            }
            else
            {
                // In online mode only a win by player 0 triggers particles.
                if (winner == 0)
                {
                    sentence = StaticLangage.winSentence[4];
                    showParticles = true;
                }
                else if (winner == 1)
                {
                    sentence = StaticLangage.winSentence[5];
                }
                else if (winner == -1)
                {
                    sentence = StaticLangage.winSentence[6];
                }
            }
        }
        Dialog.GetComponentInChildren<Text>().text = sentence;
    }

    /*
     * Create an animation to close menu screen from button
     * The "animIsDone" var is just used to avoid players to pop screen, start
     * close animation, pop again.
     */
    public void CloseEndGameScreen()
    {
        // Ignores the request while any screen is still opening or closing, so overlapping
        // animations cannot start.
        if (!animIsDone)
            return;
        animIsDone = false;
       
        StartCoroutine(HideEndGameScreen());
        PlaySound("close");
    }

    /*
     * The coroutine to animate the end of end game screen
     */
    IEnumerator HideEndGameScreen()
    {
        float delay = 0.6f;
        //Move the end game screen out of view
        StartCoroutine(StaticMove.MoveUIObjectFromAToB(EndGameContainer, new Vector2(0, 1000), MoveRegular, delay));
        yield return new WaitForSeconds(delay);
        EndGameContainer.SetActive(false);
        animIsDone = true;
    }

    /*
     * Use to open online screen during time it waits
     */
    public void OpenOnlineScreen(float wait)
    {
        OnlineContainer.SetActive(true);
        StartCoroutine(RunOnlineScreen(wait));
    }

    /*
     * The coroutine to animate the ouverture of the online screen
     */
    IEnumerator RunOnlineScreen(float wait)
    {
        yield return new WaitForSeconds(0.3f);

        StartCoroutine(StaticMove.ChangeUITextOpacity(OnlineText, true, 1f, 0.3f));
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(OnlineLoading, true, 1f, 0.3f));

        float t = 0;
        float speed = 300;
        // The opening already waited 0.3 s, so the spinner runs for the rest of the wait. If wait
        // is 0.3 or less, the loop is skipped.
        float delay = wait - 0.3f;
        while (t < delay)
        {
            // Turns clockwise at 300 degrees per second, scaled by frame time.
            OnlineLoading.transform.Rotate(0, 0, -speed * Time.deltaTime);
            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.2f);

        StartCoroutine(StaticMove.ChangeUITextOpacity(OnlineText, false, 0, 0.3f));
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(OnlineLoading, false, 0, 0.3f));

        yield return new WaitForSeconds(0.3f);
 
        // The waiting background covers the screen before the container is hidden, then fades out
        // again. This keeps the switch from showing.
        WaitingBGFadeInOrOut(true, 0.3f);

        yield return new WaitForSeconds(0.3f);

        OnlineContainer.SetActive(false);

        WaitingBGFadeInOrOut(false, 0.3f);
    }

    /*
     * Use this to open options panel displayed during games
     * We stop the chrono
     */
    public void OpenOptionsScreen()
    {
        // Options are blocked while another screen is animating and during the tutorial. This
        // screen opens instantly and never sets animIsDone.
        if(!animIsDone || StaticData.showTutorial)
        {
            return;
        }
        PlaySound("option");
        gameManager.paused = true;
        OptionsContainer.SetActive(true);

    }
    /*
     * Use this to hide options screen and restart everything
     */
    public void CloseOptionsScreen(bool sound)
    {
       
        // No animIsDone guard here, since opening and closing the options is instant.
        OptionsContainer.SetActive(false);
        gameManager.paused = false;
        if(sound)
        {
            PlaySound("option");
        }
    }

    /*
     * This is the animation of the ouverture of the settings screen
     */
    public void OpenSettingsScreen()
    {
        if (!animIsDone)
            return;
        animIsDone = false;

        gameManager.paused = true;
        StartCoroutine(DisplaySettingsScreen());

        // Keeps the name as it was when the screen opened, for comparison on close.
        tempName = StaticData.myName;

        PlaySound("open");
    }

    /*
     * A trick to smoothly open the screen, waiting for all booleans to be changed
     */
    IEnumerator DisplaySettingsScreen()
    {
        yield return new WaitForSeconds(0.05f);
        // Every panel starts 600 units to the right, slides to the centre on open and leaves 600
        // units to the left on close.
        SettingsBody.GetComponent<RectTransform>().anchoredPosition = new Vector2(600, 70);

        SettingsContainer.SetActive(true);

        float t = 0.6f;
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(SettingsBG, true, 0.2f, t));
        StartCoroutine(StaticMove.MoveUIObjectFromAToB(SettingsBody, new Vector2(0, 70), MoveWithBounce, t));
        yield return new WaitForSeconds(t);
        animIsDone = true;
    }

    /*
     * To create an animation to close menu screen from button
     * Because you can enter player name here, we have to update game value if name has changed
     */
    public void CloseSettingsScreen()
    {
        if (!animIsDone)
            return;
        animIsDone = false;
      
        StartCoroutine(HideSettingsScreen());

        // The name is pushed only when it changed during this visit and the game is not a
        // same-device one ("tutorial" mode).
        if(tempName != StaticData.myName && StaticData.gameMode != "tutorial")
        {
            gameManager.ChangeName();
        }

        PlaySound("close");
    }

    /*
     * A trick to smoothly close the screen, waiting for all booleans to be changed
     */
    IEnumerator HideSettingsScreen()
    {
        float t = 0.6f;
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(SettingsBG, false, 0, t));
        StartCoroutine(StaticMove.MoveUIObjectFromAToB(SettingsBody, new Vector2(-600, 70), LeaveWithBounce, t));
        yield return new WaitForSeconds(t);
        animIsDone = true;

        // The game stays paused until the slide-out has finished.
        gameManager.paused = false;
    }

    /*
     * Player asks if he wants to relaunch the game from beginning. User must confirm that he wants to
     * leave the current game.
     */
    public void RelaunchThisGame()
    {
        // No confirmation is needed before the first round or after the last one. Only a game in
        // progress opens the leaving screen.
        if (gameManager.numberOfRoundsDone == 0 || gameManager.numberOfRoundsDone == StaticData.totalFigures)
        {
            gameManager.GoToTheSameGame();
        }
        else
        {
            // While another screen animates the leaving screen does not open, so nothing is asked.
            if (!animIsDone)
                return;
            // Tells CloseLeavingScreen to restart the same game instead of returning to the menu
            // when the player confirms.
            redo = true;
            OpenLeavingScreen();
        }
    }

    public void OpenLeavingScreen()
    {
        if (!animIsDone)
            return;
        animIsDone = false;

        StartCoroutine(DisplayLeavingScreen());

        PlaySound("open");
    }

    IEnumerator DisplayLeavingScreen()
    {
        yield return new WaitForSeconds(0.05f);
        LeavingBody.GetComponent<RectTransform>().anchoredPosition = new Vector2(600, 30);

        LeavingContainer.SetActive(true);

        float t = 0.6f;

        StartCoroutine(StaticMove.ChangeUIObjectOpacity(LeavingBG, true, 0.3f, t));
        StartCoroutine(StaticMove.MoveUIObjectFromAToB(LeavingBody, new Vector2(0, 30), MoveWithBounce, t));
        yield return new WaitForSeconds(t);
        animIsDone = true;
    }

    public void CloseLeavingScreen(bool stay)
    {
        if (!animIsDone)
            return;
        animIsDone = false;

        if (stay)
        {
            // Staying clears the restart request, so a later leave goes to the menu.
            redo = false;
            StartCoroutine(HideLeavingScreen());
            PlaySound("close");
        }
        else
        {
            // On confirm, animIsDone stays false and the screen is not hidden, because the game
            // moves on to another game or the menu.
            if(redo)
            {
                gameManager.GoToTheSameGame();
            }
            else
            {
                gameManager.GoToMenu(true);
            }

            PlaySound("pop");
        }
       
    }

    IEnumerator HideLeavingScreen()
    {
        float t = 0.6f;
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(LeavingBG, false, 0, t));
        StartCoroutine(StaticMove.MoveUIObjectFromAToB(LeavingBody, new Vector2(-600, 30), LeaveWithBounce, t));
        yield return new WaitForSeconds(t);
        LeavingContainer.SetActive(false);
        animIsDone = true;
    }

    /*
    * This is the animation of the ouverture of the stats screen
    */
    public void OpenStatScreen()
    {
        if (!animIsDone)
            return;
        animIsDone = false;

        gameManager.paused = true;
        // The statistics are filled in before the screen becomes visible.
        StatContainer.GetComponent<StatisticsManager>().PrepareStatisticScreen();
        StartCoroutine(DisplayStatScreen());

        PlaySound("open");
    }

    IEnumerator DisplayStatScreen()
    {
        yield return new WaitForSeconds(0.05f);
        StatBody.GetComponent<RectTransform>().anchoredPosition = new Vector2(600, 30);

        StatContainer.SetActive(true);

        float t = 0.6f;

        StartCoroutine(StaticMove.ChangeUIObjectOpacity(StatBG, true, 0.3f, t));
        StartCoroutine(StaticMove.MoveUIObjectFromAToB(StatBody, new Vector2(0, 30), MoveWithBounce, t));
        yield return new WaitForSeconds(t);

        animIsDone = true;
    }

    public void CloseStatScreen()
    {
        if (!animIsDone)
            return;
        animIsDone = false;

        StartCoroutine(HideStatScreen());
        PlaySound("close");
    }

    IEnumerator HideStatScreen()
    {
        float t = 0.6f;
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(StatBG, false, 0, t));
        StartCoroutine(StaticMove.MoveUIObjectFromAToB(StatBody, new Vector2(-600, 30), LeaveWithBounce, t));
        yield return new WaitForSeconds(t);
        animIsDone = true;

        // The game stays paused until the slide-out has finished.
        gameManager.paused = false;
    }

    /*
    * This is the animation of the ouverture of the rules screen
    */
    public void OpenRulesScreen()
    {
        if (!animIsDone)
            return;
        animIsDone = false;

        StartCoroutine(DisplayRulesScreen());

        PlaySound("open");
    }

    IEnumerator DisplayRulesScreen()
    {
        yield return new WaitForSeconds(0.05f);
        RulesBody.GetComponent<RectTransform>().anchoredPosition = new Vector2(600, 0);

        RulesContainer.SetActive(true);

        float t = 0.6f;

        StartCoroutine(StaticMove.ChangeUIObjectOpacity(RulesBG, true, 0.3f, t));
        StartCoroutine(StaticMove.MoveUIObjectFromAToB(RulesBody, Vector2.zero, MoveWithBounce, t));
        yield return new WaitForSeconds(t);
        animIsDone = true;
    }

    public void CloseRulesScreen()
    {
        if (!animIsDone)
            return;
        animIsDone = false;

        StartCoroutine(HideRulesScreen());
        PlaySound("close");
    }

    IEnumerator HideRulesScreen()
    {
        float t = 0.6f;
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(RulesBG, false, 0, t));
        StartCoroutine(StaticMove.MoveUIObjectFromAToB(RulesBody, new Vector2(-600, 0), LeaveWithBounce, t));
        yield return new WaitForSeconds(t);
        animIsDone = true;
    }

    public void OpenLostTimeScreen()
    {
        if (!animIsDone)
            return;
        animIsDone = false;

        StartCoroutine(DisplayLostTimeScreen());

        PlaySound("open");
    }

    IEnumerator DisplayLostTimeScreen()
    {
        yield return new WaitForSeconds(0.05f);
        LostTimeBody.GetComponent<RectTransform>().anchoredPosition = new Vector2(600, 50);

        LostTimeContainer.SetActive(true);

        float t = 0.6f;

        StartCoroutine(StaticMove.ChangeUIObjectOpacity(LostTimeBG, true, 0.3f, t));
        StartCoroutine(StaticMove.MoveUIObjectFromAToB(LostTimeBody, new Vector2(0, 50), MoveWithBounce, t));
        yield return new WaitForSeconds(t);

        animIsDone = true;
    }

    public void CloseLostTimeScreen(bool play)
    {
        if (!animIsDone)
            return;
        animIsDone = false;

        PlaySound("close");

        if (play)
        {
            gameManager.GoToTheSameGame();
        }
        else
        {
            gameManager.GoToMenu(true);
        }
    }

    public void BlackBGFadeIn(float s)
    {
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(BlackBG, true, 1, s));
    }

    public void PlaySound(string sound)
    {
        // The sound is silently skipped when no SoundManager exists.
        if(SoundManager.instance == null)
        {
            return;
        }
        SoundManager.instance.PlaySound(sound, 1f);
    }

}
