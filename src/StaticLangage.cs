/*
 * Holds the English texts for the thirteen scoring categories, the rules, the tutorial and the
 * end-of-game messages in static string arrays. Only the category names are set when the type
 * initializes. The other arrays are allocated at fixed sizes and stay null until SetTexts fills
 * them for a language.
 */
using UnityEngine;

public class StaticLangage : MonoBehaviour {

	/// <summary>
	/// Indexes 0–5 name the six face-value categories and 6–12 the seven combinations, thirteen in
	/// all, which matches StaticData.totalFigures.
	/// </summary>
	public static string[] figureName = new string[] {"one", "two", "three", "four", "five", "six", "three of a kind", "four of a kind", "full house", "small straight", "large straight", "yatzy", "chance"};

	/// <summary>
	/// SetTexts assigns indexes 0–3 only, so indexes 4–7 keep whatever else is stored there.
	/// </summary>
	public static string[] ruleSentence = new string[8];
	public static string[] tutoSentence = new string[13];
	public static string[] winSentence = new string[8];

	/// <summary>
	/// Acts only when language is exactly "English"; any other value leaves every array unchanged.
	/// </summary>
	public static void SetTexts(string language){
		if(language == "English")
		{	winSentence[0] = "You have scored ";
			winSentence[1] = " points!";
			winSentence[2] = "Player ";
			winSentence[3] = " won!";
			winSentence[4] = "Congratulations! You won!";
			winSentence[5] = "Too bad! You lost this time.";
			winSentence[6] = "It is a draw!";
			winSentence[7] = "Amazing! \nNew best score!";
			
			ruleSentence[0] = "Score as may points as possible by rolling dice to reach the 13 combinations prefedined in the game.";
			ruleSentence[1] = "The dice can be rolled up to three times in a turn to make one of the possible scoring combinations.";
			ruleSentence[2] = "A game consists of rounds during which the player chooses which scoring combination is to be used in that round. Once a combination has been used in the game, it cannot be used again.";
			ruleSentence[3] = "You can select dice after your first or second roll, and you must score after your third roll (or before). After the first and second roll you can save dice by clicking on them or throw them in the spots. Dice that are set aside from the previous rolls can be taken out and re-rolled again.";

            // Entries run in the order of the tutorial. Indexes 3 and 6 hold short all-caps labels
            // rather than full instructions.
            tutoSentence[0] = "Roll the dice!\nCreate combinations and score points.";
			tutoSentence[1] = "Play 13 rounds alone or against an online opponent.";
			tutoSentence[2] = "The player with the most points win!";
            tutoSentence[3] = "NEXT";
            tutoSentence[4] = "Now learn to KEEP\nand ROLL dice.";
            tutoSentence[5] = "TAP dice to KEEP them between rolls!\nLet's KEEP the two 6s!";
            tutoSentence[6] = "ROLL AGAIN!";
            tutoSentence[7] = "You have another 6! KEEP it too!";
            tutoSentence[8] = "THIRD and LAST ROLL!";
            tutoSentence[9] = "Now SEND YOUR SCORE to the board and PRESS PLAY!";
            tutoSentence[10] = "You scored this combination and cannot do it anymore.";
            tutoSentence[11] = "You get 3 rolls each round to create new combination.";
            tutoSentence[12] = "Do you want to learn more about the rules?";
        }
	}
}
