/*
 * Runs the new-game setup screen. It tracks a player count of 1 or 2, a bot toggle with three
 * difficulties, and a multiplayer toggle with a device or online mode, then writes the chosen
 * setup into StaticData. PrepareNewGameScreen resets the state, the arrow and toggle handlers
 * change it, and ConfigureNewGame copies it out and raises launch. Bot and multiplayer are never
 * both on, and one of them being on goes with two players while neither goes with one. To keep
 * this in step, AddOrRemovePlayer and the two Enable methods call each other.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewGameManager : MonoBehaviour
{
    public GameObject BotDifficultyBody;
    public GameObject MultiModeBody;

    public GameObject PlayerArrowLeft;
    public GameObject PlayerArrowRight;

    public GameObject BotButtonBody;
    public GameObject MultiButtonBody;

    public Text playerText;
    public Text difficultyText;
    public Text multiModeText;
    public Text yahtzeeModeText;

    /// <summary>
    /// Set true by PrepareNewGameScreen and false once ConfigureNewGame has run.
    /// </summary>
    [HideInInspector]
    public bool playerIsConfiguring;
    /// <summary>
    /// Set false by PrepareNewGameScreen and true at the end of ConfigureNewGame.
    /// </summary>
    [HideInInspector]
    public bool launch;
    /// <summary>
    /// Parsed in Start. The grey pair styles the unselected half of a toggle; black with green or
    /// red text styles the selected half.
    /// </summary>
    Color bgGrey;
    Color textGrey;
    Color bgBlack;
    Color textGreen;
    Color textRed;

    /// <summary>
    /// AddOrRemovePlayer keeps this between 1 and 2.
    /// </summary>
    int numberOfPlayers = 1;
    /// <summary>
    /// 0 is easy, 1 medium and 2 hard; IncreaseOrDecreaseBotDifficulty wraps it around.
    /// </summary>
    int botDifficulty;
    /// <summary>
    /// 0 is same device, 1 is online.
    /// </summary>
    int multiMode;
    /// <summary>
    /// At most one of these is true; each Enable method clears the other when switching its own on.
    /// </summary>
    bool botIsOn;
    bool multiIsOn;

    // Start is called before the first frame update
    void Start()
    {
        ColorUtility.TryParseHtmlString("#818181FF", out bgGrey);
        ColorUtility.TryParseHtmlString("#FFFFFF8C", out textGrey);
        ColorUtility.TryParseHtmlString("#00F216FF", out textGreen);
        ColorUtility.TryParseHtmlString("#272727FF", out bgBlack);
        ColorUtility.TryParseHtmlString("#FF2D2DFF", out textRed);
    }
    public void PrepareNewGameScreen()
    {
        // Both calls return at once if the toggle is already off; otherwise they restyle it and
        // drop back to one player.
        EnableOrDisableBot(false);
        EnableOrDisableMulti(false);

        numberOfPlayers = 1;
        botDifficulty = 0;
        multiMode = 0;

        PlayerArrowLeft.SetActive(false);

        playerText.text = numberOfPlayers.ToString();

        difficultyText.text = "easy";
        multiModeText.text = "device";
        yahtzeeModeText.text = "standard";

        playerIsConfiguring = true;
        launch = false;
    }
    public void AddOrRemovePlayer(bool add)
    {
        // A click at either end of the 1..2 range does nothing, not even a sound.
        if (add && numberOfPlayers == 2) { return; }
        if (!add && numberOfPlayers == 1) { return; }

        PlaySound("add");

        if (add)
        {
            numberOfPlayers++;

            // At two players only the left (remove) arrow shows; at one player only the right
            // arrow shows.
            PlayerArrowRight.SetActive(false);
            PlayerArrowLeft.SetActive(true);

            // Adding a second player with no mode on switches the bot on. EnableOrDisableBot(true)
            // then finds two players and does not add another.
            if (!multiIsOn) { EnableOrDisableBot(true); }
        }
        else if (!add)
        {
            numberOfPlayers--;

            PlayerArrowRight.SetActive(true);
            PlayerArrowLeft.SetActive(false);
        }
        // Back at one player no mode applies. When this call came from an Enable method turning
        // off, that toggle is already off, so its call returns at once.
        if (numberOfPlayers == 1)
        {
            EnableOrDisableBot(false);
            EnableOrDisableMulti(false);
        }

        playerText.text = numberOfPlayers.ToString();
    }
    public void EnableOrDisableBot(bool enable)
    {
        // Repeating the current state returns early. botIsOn is set before AddOrRemovePlayer is
        // called, so the call back from there stops here.
        if (enable && botIsOn) { return; }
        if (!enable && !botIsOn) { return; }
        botIsOn = enable;

        DisplayButtonChoice(BotButtonBody, enable);

        if (enable)
        {
            BotDifficultyBody.GetComponent<CanvasGroup>().alpha = 1f;

            // Multiplayer is switched off in place, so the player count stays at two.
            if (multiIsOn)
            {
                multiIsOn = false;
                DisplayButtonChoice(MultiButtonBody, false);
                MultiModeBody.GetComponent<CanvasGroup>().alpha = 0.3f;
            }
            // Example: from one player with nothing on, this adds a player. AddOrRemovePlayer then
            // calls EnableOrDisableBot(true), which returns at the first guard.
            if (numberOfPlayers == 1) { AddOrRemovePlayer(true); }
        }
        else
        {
            BotDifficultyBody.GetComponent<CanvasGroup>().alpha = 0.3f;

            // Players are removed only when multiplayer is not on. The loop stops at one player.
            if (!multiIsOn)
            {
                while (numberOfPlayers > 1) { AddOrRemovePlayer(false); };
            }
        }
    }
    public void EnableOrDisableMulti(bool enable)
    {
        if (enable && multiIsOn) { return; }
        if (!enable && !multiIsOn) { return; }
        multiIsOn = enable;

        DisplayButtonChoice(MultiButtonBody, enable);

        if (enable)
        {
            MultiModeBody.GetComponent<CanvasGroup>().alpha = 1f;

            // Mirror of EnableOrDisableBot: turning multiplayer on switches the bot off and keeps
            // two players.
            if (botIsOn)
            {
                botIsOn = false;
                DisplayButtonChoice(BotButtonBody, false);
                BotDifficultyBody.GetComponent<CanvasGroup>().alpha = 0.3f;
            }
            if (numberOfPlayers == 1) { AddOrRemovePlayer(true); }
        }
        else
        {
            MultiModeBody.GetComponent<CanvasGroup>().alpha = 0.3f;

            if (!botIsOn)
            {
                while (numberOfPlayers > 1) { AddOrRemovePlayer(false); };
            }
        }
    }
    void DisplayButtonChoice(GameObject Parent, bool enable)
    {
        PlaySound("add");

        // Parent needs two children, the off half first and the on half second. The first
        // grandchild of each half holds its Image, Outline and Shadow, and the label is the first
        // Text under that half.
        GameObject ButtonOff = Parent.transform.GetChild(0).transform.GetChild(0).gameObject;
        Text textOff = Parent.transform.GetChild(0).GetComponentInChildren<Text>(); ;
        GameObject ButtonOn = Parent.transform.GetChild(1).transform.GetChild(0).gameObject;
        Text textOn = Parent.transform.GetChild(1).GetComponentInChildren<Text>(); ;


        // The chosen half gets the black background, outline, shadow and coloured text (green for
        // on, red for off); the other half is greyed.
        if (enable)
        {
            ButtonOff.GetComponent<Image>().color = bgGrey;
            ButtonOff.GetComponent<Outline>().enabled = false;
            ButtonOff.GetComponent<Shadow>().enabled = false;
            textOff.color = textGrey;

            ButtonOn.GetComponent<Image>().color = bgBlack;
            ButtonOn.GetComponent<Outline>().enabled = true;
            ButtonOn.GetComponent<Shadow>().enabled = true;
            textOn.color = textGreen;
        }
        else
        {
            ButtonOn.GetComponent<Image>().color = bgGrey;
            ButtonOn.GetComponent<Outline>().enabled = false;
            ButtonOn.GetComponent<Shadow>().enabled = false;
            textOn.color = textGrey;

            ButtonOff.GetComponent<Image>().color = bgBlack;
            ButtonOff.GetComponent<Outline>().enabled = true;
            ButtonOff.GetComponent<Shadow>().enabled = true;
            textOff.color = textRed;
        }
    }
    public void IncreaseOrDecreaseBotDifficulty(bool increase)
    {
        // Difficulty can only change while the bot is on.
        if (!botIsOn) { return; }

        PlaySound("add");

        if (increase)
        {
            botDifficulty++;
        }
        else
        {
            botDifficulty--;
        }
        // Wraps around: hard plus one gives easy (3 becomes 0), and easy minus one gives hard (-1
        // becomes 2).
        if (botDifficulty > 2)
        {
            botDifficulty = 0;
        }
        else if (botDifficulty < 0)
        {
            botDifficulty = 2;
        }
        if (botDifficulty == 0)
        {
            difficultyText.text = "easy";
        }
        else if (botDifficulty == 1)
        {
            difficultyText.text = "medium";
        }
        else if (botDifficulty == 2)
        {
            difficultyText.text = "hard";
        }
    }
    public void ChangeMultiMode(bool right)
    {
        // The mode can only change while multiplayer is on.
        if (!multiIsOn) { return; }

        PlaySound("add");

        if (right)
        {
            multiMode++;
        }
        else
        {
            multiMode--;
        }
        // With two modes, either direction flips between 0 and 1.
        if (multiMode > 1)
        {
            multiMode = 0;
        }
        else if (multiMode < 0)
        {
            multiMode = 1;
        }
        if (multiMode == 0)
        {
            multiModeText.text = "device";
        }
        else if (multiMode == 1)
        {
            multiModeText.text = "online";
        }
    }
    public void ConfigureNewGame()
    {
        StaticData.numberOfPlayers = numberOfPlayers;
        // The modes MenuManager.LaunchGame names: one player trains, two on this device play in
        // "tutorial" mode, and a bot or an online player makes an "online" game.
        StaticData.gameMode = "training";
        if (multiIsOn && multiMode == 0) { StaticData.gameMode = "tutorial"; }
        else if (multiIsOn || botIsOn) { StaticData.gameMode = "online"; }

        // Slot 0 is the local player with profile 0. The loops below fill slots from 1 up, so with
        // one player the array stays {0}.
        StaticData.playerProfil = new int[numberOfPlayers];
        StaticData.playerProfil[0] = 0;

        if (multiIsOn)
        {
            // Other players get profile 0 on the same device and 1 online.
            if (multiMode == 0)
            {
                for (int i = 1; i < numberOfPlayers; i++)
                {
                    StaticData.playerProfil[i] = 0;
                }
            }
            else if (multiMode == 1)
            {
                for (int i = 1; i < numberOfPlayers; i++)
                {
                    StaticData.playerProfil[i] = 1;
                }
            }
        }
        if (botIsOn)
        {
            // Bot profiles: easy is 5. Medium is an int from 2 to 4, since Random.Range excludes
            // its upper bound; hard is 2 or 3.
            if (botDifficulty == 0)
            {
                for (int i = 1; i < numberOfPlayers; i++)
                {
                    StaticData.playerProfil[i] = 5;
                }
            }
            else if (botDifficulty == 1)
            {
                for (int i = 1; i < numberOfPlayers; i++)
                {
                    StaticData.playerProfil[i] = UnityEngine.Random.Range(2, 5);
                }
            }
            else if (botDifficulty == 2)
            {
                for (int i = 1; i < numberOfPlayers; i++)
                {
                    StaticData.playerProfil[i] = UnityEngine.Random.Range(2, 4);
                }
            }
        }
        else if (numberOfPlayers == 2)
        {
            StaticData.playerNames = new string[] { "Jacques", "Francis" };
        }
        else if (numberOfPlayers == 3)
        {
            StaticData.playerNames = new string[] { "Jacques", "Francis", "Brigitte" };
        }
        else if (numberOfPlayers == 4)
        {
            StaticData.playerNames = new string[] { "Jacques", "Francis", "Brigitte", "Paolo" };
        }
        // The flags change last, after StaticData has been fully written.
        launch = true;
        playerIsConfiguring = false;
    }
    void PlaySound(string sound)
    {
        if (SoundManager.instance == null) { return; }
        SoundManager.instance.PlaySound(sound, 1f);
    }
}
