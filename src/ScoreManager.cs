/*
 * Scores one dice roll against every figure at once. PotentialScoreForThisFigure counts the dice
 * per side, resets the flags and scores, then fills the per-side scores and, when yahtzeeMode is
 * 0, the combination scores. Die values are zero-based sides. The counts and flags are shared
 * static state, and CheckTheDicesCombinations reads the counts left by the last scoring call.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreManager : MonoBehaviour {

    /// <summary>
    /// PotentialScoreForThisFigure returns this array itself, so every caller holds the same
    /// instance and the next call overwrites it.
    /// </summary>
    private static int[] scoreFigurePotential = new int[StaticData.totalFigures];
    private static int numberOfDices = StaticData.numberOfDices; 
	private static int numberOfSides = StaticData.numberOfSides; 
	private static int numberOfMinorFigures = StaticData.numberOfMinorFigures; 
	private static int totalFigures = StaticData.numberOfMinorFigures + StaticData.numberOfMajorFigures;
    public static List<int> numberOfDiceWithThisSide = new List<int>();
    public static bool pair = false;
    public static bool doublePair = false;
    public static bool three = false;
    public static bool four = false;
    public static bool five = false;

	public static int[] PotentialScoreForThisFigure(int[] diceResult){

        CountDicesForEachSide(diceResult);
		pair = false;
		doublePair = false;
		three = false;
		four = false;
		five = false;
        for (int i = 0; i < totalFigures; i++){scoreFigurePotential[i] = 0;}

        CheckMinorFigures(diceResult);
        if(StaticData.yahtzeeMode == 0) {
            CheckMajorFigures(diceResult);
        }
    
        return scoreFigurePotential;
    }

	static void CountDicesForEachSide(int[] diceResult){
		numberOfDiceWithThisSide.Clear();
		for (int i = 0; i < numberOfSides; i++) {
			numberOfDiceWithThisSide.Add(0);
		}
		for (int i = 0; i < numberOfDices; i++) {
			// Each die value must lie between 0 and numberOfSides - 1, or this indexing fails.
			numberOfDiceWithThisSide [diceResult[i]]++;
		}
	}

	static void CheckMinorFigures(int[] diceResult){
		
		for (int i = 0; i < numberOfMinorFigures; i++) {
            int counter = 0;
            for (int j = 0; j < numberOfDices; j++){
                if (diceResult[j] == i){
                    counter++;
                }
			}
			// Value i stands for face i + 1, so three dice showing value 2 score 3 * 3 = 9.
			scoreFigurePotential[i] = counter*(i+1);
		}
	}
	
	static void CheckMajorFigures(int[] diceResult){
		int scoreDice = 0;
		for (int i = 0; i < numberOfDices; i++){
			// Adding 1 turns zero-based values into face values for the total.
			scoreDice += diceResult[i] + 1;
		}
        
		scoreFigurePotential[12] = scoreDice;

		if (numberOfDiceWithThisSide.Contains (5)) {
			scoreFigurePotential[6] = scoreDice;
			scoreFigurePotential [7] = scoreDice;
			scoreFigurePotential[11] = 50;
			return;
		} else if (numberOfDiceWithThisSide.Contains (4)) {
			scoreFigurePotential[6] = scoreDice;
			scoreFigurePotential [7] = scoreDice;
			return;
		} else if (numberOfDiceWithThisSide.Contains (3)) {
			scoreFigurePotential[6] = scoreDice;
			if (numberOfDiceWithThisSide.Contains (2)) {
				scoreFigurePotential[8] = 25;
			}
		}
		// Counts consecutive sides that have dice, stopping at the first run of 4 or 5; a run that
		// reaches the last side is kept because the loop ends during it. Example: values 0,1,2,3,5
		// give counts 1,1,1,1,0,1, the run hits 4 at the empty side, the loop breaks, and the roll
		// scores 30 but not 40.
		int streakLength = 0;
		for (int i = 0; i < numberOfSides; i++) {
			if (numberOfDiceWithThisSide [i] > 0) {
                streakLength++;
			} else {
				if (streakLength == 4 || streakLength == 5) {
					break;
				}
				streakLength = 0;
			}
		}
		if (streakLength > 3) {
			scoreFigurePotential[9] = 30;
		}
		if (streakLength > 4) {
			scoreFigurePotential[10] = 40;
		}
	}

	public static void CheckTheDicesCombinations(){ // ---> fonction qui regarde combien de paire et combien de 3 pour la figure en bas a droite!!!
		if(numberOfDiceWithThisSide.Contains(2)){
			// Two different sides holding two dice each set doublePair; only one such side sets
			// pair.
			int first = numberOfDiceWithThisSide.IndexOf(2);
			int last = numberOfDiceWithThisSide.LastIndexOf(2);
			if(first!=last){
				doublePair = true;
			}else{
				pair = true;
			}
		}

		if(numberOfDiceWithThisSide.Contains(3)){
			three = true;
		}

		if(numberOfDiceWithThisSide.Contains(4)){
			four = true;
		}

		if (numberOfDiceWithThisSide.Contains(5)){
			five = true;
		}
	}
}
