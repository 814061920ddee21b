using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DiceManager : MonoBehaviour
{
    private GameManager gameManager;

    /// <summary> Container for dice sprites </summary>
    [Serializable]
    public class SpriteArray
    {
        public Sprite[] multiSprites;
        public Sprite[] staticSprites = new Sprite[StaticData.numberOfSides];
    }

   
    /// <summary>
    /// AnimationCurve used for the dice roll.
    /// The animation is from and to sprite[0]
    /// </summary>
    public AnimationCurve fromSideToSide;
    private Dictionary<int, Sprite[]> animSprite = new Dictionary<int, Sprite[]>();
    
    /// <summary> The sprites used for the dices </summary>
    public SpriteArray[] spritesForThisDiceTexture;

    /// <summary> The gameobject of the dices to assign in the Inspector </summary>
    public GameObject[] Dice;

    /// <summary> The image component of all the dices </summary>
    [HideInInspector] public Image[] diceImage;

    /// <summary> The image component of the dice shade </summary>
    [HideInInspector] public Image[] diceRoundImage;

    /// <summary> Each dice can be rolled again if this variable is true </summary>
    [HideInInspector] public bool[] diceCanBeRolled;

    [HideInInspector] public int[] diceResult;


    // Private variables

    public static  List<int>numberOfDiceWithThisSide = new List<int>();

    private Image[] diceBgImage;

    private int[] currentSideOfThisDice;
    private int numberOfDices = StaticData.numberOfDices;
    private int numberOfSides = StaticData.numberOfSides;
    private int texture = StaticData.diceTexture;
    private int diceLocked;



    /// <summary>
    /// Initializes the DiceManager
    /// </summary>
    public void InitializeDiceManager()
    {
        gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();

        diceCanBeRolled = new bool[numberOfDices];
        diceImage = new Image[numberOfDices];
        diceRoundImage = new Image[numberOfDices];
        diceBgImage = new Image[numberOfDices];
        diceResult = new int[numberOfDices];
        currentSideOfThisDice = new int[numberOfDices];

        for (int i = 0; i < numberOfDices; i++)
        {
            // Expects child order: background, shade, then face image.
            diceBgImage[i] = Dice[i].transform.GetChild(0).GetComponent<Image>();
            diceRoundImage[i] = Dice[i].transform.GetChild(1).GetComponent<Image>();
            diceImage[i] = Dice[i].transform.GetChild(2).GetComponent<Image>();

            // At the first roll the dice are invisible
            diceImage[i].enabled = false;

            
            // Each dice can be rolled
            diceCanBeRolled[i] = true;
        }
        // Stores the sprites in an int dictionary
        // This allows us to read the sprites 
        // from left to right or from right to left
        // regardless of whether it is a dice white-
        // black or black-white texture
        for (int i = 0; i < 21; i++)
        {
            int spriteIndex = 0;
            Sprite[] sprite = new Sprite[20];

            for (int j = i * 20; j < (i + 1) * 20; j++)
            {
                sprite[spriteIndex] = spritesForThisDiceTexture[texture].multiSprites[j];
                spriteIndex++;
            }
            animSprite.Add(i, sprite);
        }
    }


    /// <summary>
    /// Rolls the dice
    /// </summary>
    /// <param name="show">If it's true show the roll on the screen</param>
    /// <returns>The results of the rolls</returns>
    public int[] RollTheDices(bool show)
    {
        numberOfDiceWithThisSide.Clear();

        // If the dice can be rolled, it rolls it
        for (int i = 0; i < numberOfDices; i++)
        {
            if (diceCanBeRolled[i])
            {
                // The upper bound is exclusive, so results are 0 to numberOfSides-1, used as
                // sprite indices.
                diceResult[i] = UnityEngine.Random.Range(0, numberOfSides);
            }
        }

        // This runs after the random roll and replaces the whole array, held dice included. The
        // reference returned below and used by the animation is the new array.
        if(StaticData.showTutorial) CheckDiceResultWithTutorial();
        if (show) StartCoroutine(WaitForRollAnimation());

        return diceResult;
    }

    /// <summary>
    /// Just for the tutorial. It gives the planned dices for each step 
    /// </summary>
    private void CheckDiceResultWithTutorial()
    {
        if (StaticData.tutorialStep == 1)
        {
            // These fixed results always have 5 entries, whatever numberOfDices is.
            diceResult = new int[] { 0, 3, 3, 5, 3 };
        }
        else if (StaticData.tutorialStep == 3)
        {
            diceResult = new int[] { 0, 1, 2, 2, 2 };
        }
        else if (StaticData.tutorialStep == 6)
        {
            diceResult = new int[] { 2, 5, 0, 5, 3 };
        }
        else if (StaticData.tutorialStep == 8)
        {
            diceResult = new int[] { 5, 5, 1, 5, 4 };
        }
        else if (StaticData.tutorialStep == 10)
        {
            diceResult = new int[] { 5, 5, 5, 5, 2 };
        }

    }




    /// <summary>
    /// Waits some ms for the sound and then
    /// start the dice roll coroutine
    /// </summary>
    IEnumerator WaitForRollAnimation()
    {
        gameManager.PlaySound("shake", 1f);

        // A short pause so the shake sound starts before the dice move.
        yield return new WaitForSeconds(0.05f);

        GetTheRollAnimation();

    }

    /// <summary>
    /// Launch the dice roll coroutine 
    /// </summary>
    private void GetTheRollAnimation()
    {
        for (int i = 0; i < numberOfDices; i++)
        {
            // Held dice keep their face and get no animation.
            if (!diceCanBeRolled[i]) continue;

            SetRollAnimation(i, diceResult[i]);
        }

        // Cleared only after every animation has started. While it is true, SetRollAnimation picks
        // random start sides and LockOrUnlockThisDice ignores clicks.
        if (gameManager.firstRoll) gameManager.firstRoll = false;

    }

    /// <summary>
    /// Set the coroutine for the dice roll
    /// </summary>
    /// <param name="dice">The dice to roll</param>
    /// <param name="target">The sprite result of the roll</param>
    private void SetRollAnimation(int dice, int target)
    {
        // A dice that was never shown has no previous side to animate from, so a random one is
        // picked and the dice is made visible.
        if (gameManager.firstRoll)
        {
            currentSideOfThisDice[dice] = UnityEngine.Random.Range(0, numberOfSides);

            diceImage[dice].sprite = spritesForThisDiceTexture[texture].staticSprites[currentSideOfThisDice[dice]];

            diceImage[dice].enabled = true;
        }

        int add = 0;
        int rowLength = 4;
        int rows = 0;
        bool inverse = false;

        // Each group animates from its lower side to its higher side, so going down reuses the
        // same group read backwards.
        if (target < currentSideOfThisDice[dice])
        {
            rows = target;
            inverse = true;
        }
        else
        {
            rows = currentSideOfThisDice[dice];
        }
        // Row lengths run 4,3,2,1,0. These are the pairs left in each row after the lower side,
        // minus the first pair, which the target+current term already covers.
        for (; rows > 0; rows--)
        {
            add += rowLength;
            rowLength--;
        }
        // Sprite group for the unordered pair of sides, lower side first. Adding the shorter rows
        // before it gives 0–5 for a low side of 0, 6–10 for 1, 11–14 for 2, 15–17 for 3, 18–19 for
        // 4 and 20 for 5,5. For example, from 2 to 5: add = 4+3 = 7, so the start is 2+5+7 = 14.
        int startSprite = target + currentSideOfThisDice[dice] + add;

        // This is stored before the coroutine runs, so the next roll starts from this result and
        // the final static sprite shows it.
        currentSideOfThisDice[dice] = target;

        StartCoroutine(LaunchRollAnimation(dice, startSprite, inverse));
    }

    /// <summary>
    /// Dice roll animation
    /// </summary>
    /// <param name="dice">The dice to roll</param>
    /// <param name="pos">The position of the sprites array in the dictionary</param>
    /// <param name="inverse">If it's true read the sprites from right to left</param>
    IEnumerator LaunchRollAnimation(int dice, int pos, bool inverse)
    {
        float total_time = StaticData.dice_roll_time;
        float t = 0;
        int diceSprite = 0;
        int coeff = 1;
        int origin = 0;
        if (inverse)
        {
            origin = 19;
            coeff = -1;
        }

        // Scale of the dice
        float scale = 1;
        int sign = 1;

        while (t < total_time)
        {
            // At the half of the animation the dice start to get bigger
            if (t > total_time * 0.5f)
            {
                sign = -1;
            }

            // The curve value (expected 0..1) is scaled to a frame 0..19 within the 20-sprite
            // group. In reverse it is counted down from 19.
            diceSprite = origin + Mathf.RoundToInt(fromSideToSide.Evaluate(t / total_time) * 19f) * coeff;

            diceImage[dice].sprite = animSprite[pos][diceSprite];

            // The dice shrinks by 1.5 per second (0.025 a frame at 60 fps) for the first half, then
            // grows back, capped at 1.
            scale -= sign * 1.5f * Time.deltaTime;
            if (scale > 1) scale = 1;

            diceImage[dice].GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);

            t += Time.deltaTime;
            yield return null;
        }
        // Snaps to the exact static face and full size, whatever frame the loop ended on.
        diceImage[dice].sprite = spritesForThisDiceTexture[texture].staticSprites[currentSideOfThisDice[dice]];
        diceImage[dice].GetComponent<RectTransform>().localScale = Vector3.one;
    }


    /// <summary>
    ///  Locks or unlocks the dice at the push of the corresponding button
    ///  The variable diceCanBeRolled array stores the information to know 
    ///  if a roll can be rolled again or not 
    /// </summary>
    /// <param name="diceChosen">Which dice to lock or unlock</param>
    public void LockOrUnlockThisDice(int diceChosen)
    {
        // Don't lock or unlock if it is the first roll
        if (gameManager.firstRoll) return;

        // If is the tutorial, stop this player to unlock the dice
        if (StaticData.showTutorial)
        {
            // In the tutorial only the planned dice may be toggled, and the step decides which
            // ones.
            if (CheckIfDieIsGoodForTutorial(diceChosen)) return;

        }
        gameManager.PlaySound("dice", 1f);

        if (diceCanBeRolled[diceChosen])
        {
            diceCanBeRolled[diceChosen] = false;
            diceRoundImage[diceChosen].enabled = true;
            // Counts dice locked by the player. Only this method changes it, and
            // CheckIfTutorialIsDone compares it with 2 or 3.
            diceLocked++;
        }
        else
        {
            diceCanBeRolled[diceChosen] = true;
            diceRoundImage[diceChosen].enabled = false;
            diceLocked--;
        }
    }

    /// <summary>
    /// Just for the Tutorial
    /// Check if the dice sent is correct for continue the tutorial
    /// </summary>
    /// <param name="dice">The dice to evaluate</param>
    /// <returns>True if the die must not be locked or unlocked</returns>
    private bool CheckIfDieIsGoodForTutorial(int dice)
    {
        bool answer = false;
        int step = StaticData.tutorialStep;

        // Before step 7, every toggle is blocked.
        if (step < 7) answer = true;

        // LockOrUnlock
        if (step == 7)
        {
            if (dice == 1 || dice == 3)
            {
                // At step 7 only dice 1 and 3 can be locked, and once locked they cannot be
                // unlocked.
                if (!diceCanBeRolled[dice]) answer = true;
            }
            else
            {
                answer = true;
            }
        }
        // ScoreSelect
        else if (step == 9)
        {
            // At step 9 only dice 0 can be toggled.
            if (dice != 0) answer = true;
        }
        // Next player scene
        else if (step == 8 || step == 10 || step == 11 || step == 12)
        {
            answer = true;
        }
        return answer;
    }

    /// <summary>
    /// Just for the Tutorial
    /// Check if the tutorial can continue
    /// </summary>
    /// <returns>True if the tutorial has proceeded</returns>
    private bool CheckIfTutorialIsDone()
    {
        bool answer = false;

        if ((StaticData.tutorialStep == 7) && (diceLocked == 2)) answer = true;

        if ((StaticData.tutorialStep == 9) && (diceLocked == 3)) answer = true;

        return answer;

    }


    /// <summary>
    /// For the AI
    /// It's sent the dices that is going to lock or unlock
    /// </summary>
    /// <param name="dicesToLock">List with the dices to lock or unlock</param>
    public void LockDicesForAI(List<int> dicesToLock)
    {
        // The list is the full set to hold: any dice not in it is unlocked again. diceLocked is
        // left unchanged.
        for (int i = 0; i < numberOfDices; i++)
        {
            if (dicesToLock.Contains(i))
            {
                if (diceCanBeRolled[i])
                {
                    diceCanBeRolled[i] = false;
                    // The shade only changes when AI moves are shown, so lock state and shade can
                    // differ otherwise.
                    if (StaticData.showMovesOfAI) diceRoundImage[i].enabled = true;
                }
            }
            else
            {
                diceCanBeRolled[i] = true;
                if (StaticData.showMovesOfAI) diceRoundImage[i].enabled = false;
            }
        }

    }
    
    /// <summary>
    /// Set che dice board for a new turn
    /// </summary>
    public void ResetDiceBoard()
    {
        // Hides the faces too, so the next roll is treated like a first roll only if the
        // GameManager sets firstRoll again.
        for (int i = 0; i < numberOfDices; i++)
        {
            diceCanBeRolled[i] = true;
            diceRoundImage[i].enabled = false;
            diceImage[i].enabled = false;
        }
    }

    // No available now
    public void ChangeDiceTexture()
    {

    }
}
