/*
 * Holds one player's Yahtzee-style scorecard and turn state, and turns dice rolls into scores. The
 * constructor finds the scene's GameManager and DiceManager by tag. A turn rolls with
 * MakeTheDicesRolling, which fills scoreFigurePotential and sets the Yahtzee flags. It then
 * commits the figure in figureChosen with ValidateScoreForThisFigure, which updates totals and
 * bonuses and refreshes the board. ResetData prepares the next turn. AI subclasses override
 * LaunchAI and the reset.
 */
using UnityEngine;

public class PlayerManager
{

	// COMPONENTS
	public GameManager gameManager;
	public DiceManager diceManager;

	// INFOS
	public int figureChosen = -1;
	public int[] scoreFigureResult;
	public bool[] figureIsDone;
	public int[] scoreFigurePotential;
	public int rollsLeft = 3;
	public int numberOfMinorFigures = StaticData.numberOfMinorFigures;
	public int numberOfMajorFigures = StaticData.numberOfMajorFigures;
	public int totalFigures = StaticData.numberOfMinorFigures + StaticData.numberOfMajorFigures;
	public int numberOfSides = StaticData.numberOfSides;
	public bool isDevicePlayer;
	public bool isAI;
	public bool newYahtzeeBonus;
	public bool thereIsYahtzee;


	// SCORE
	public int score;
	public int minorScore;
	public int majorScore;
	public int minorBonusScore;
	public int figuresLeft;
	public int minorFiguresLeft;
	public int majorFiguresLeft;
	public int numberOfYahtzee;
	public int yahtzeeMinorBonus;
	public int yahtzeeMajorBonus;



	public PlayerManager()
	{
		// Throws if no object is tagged GameController or Dice in the loaded scene.
		gameManager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
		diceManager = GameObject.FindWithTag("Dice").GetComponent<DiceManager>();
		scoreFigureResult = new int[StaticData.totalFigures];
		figureIsDone = new bool[StaticData.totalFigures];
		figuresLeft = totalFigures;
		minorFiguresLeft = numberOfMinorFigures;
		majorFiguresLeft = numberOfMajorFigures;
		for (int i = 0; i < StaticData.totalFigures; i++)
		{
			scoreFigureResult[i] = 0;
			figureIsDone[i] = false;
		}
	}

	public virtual void MakeTheDicesRolling()
	{
		bool itsVisible = true;
		// AI rolls are animated only when StaticData.showMovesOfAI is on.
		if (!isDevicePlayer && !StaticData.showMovesOfAI)
		{
			itsVisible = false;
		}
		scoreFigurePotential = ScoreManager.PotentialScoreForThisFigure(diceManager.RollTheDices(itsVisible));
		CheckYahtzee();
		rollsLeft--;
	}

	public void ValidateScoreForThisFigure()
	{
		gameManager.paused = true;
		// Needs a prior roll and a valid figureChosen, and reads the potential array filled by
		// that roll.
		scoreFigureResult[figureChosen] = scoreFigurePotential[figureChosen];
		score += scoreFigurePotential[figureChosen];
		figureIsDone[figureChosen] = true;
		if (newYahtzeeBonus)
		{
			score += 50;
			numberOfYahtzee++;
		}
		if (figureChosen < numberOfMinorFigures)
		{
			minorFiguresLeft--;
			minorScore += scoreFigureResult[figureChosen];
			if (newYahtzeeBonus)
			{
				yahtzeeMinorBonus += 50;
			}
			// The minor bonus can be granted only once: after CheckBonus sets minorBonusScore, it
			// is not checked again.
			if (minorBonusScore == 0)
			{
				CheckBonus();
			}
		}
		else
		{
			majorFiguresLeft--;
			majorScore += scoreFigureResult[figureChosen];
			if (newYahtzeeBonus)
			{
				yahtzeeMajorBonus += 50;
			}
			// Index 11 is the Yahtzee figure. Scoring it above zero counts one Yahtzee.
			if (figureChosen == 11 && scoreFigureResult[figureChosen] > 0)
			{
				numberOfYahtzee++;
			}
		}
		figuresLeft--;
		gameManager.UpdateBoardDisplay(newYahtzeeBonus);
	}

	private void CheckBonus()
	{
		if (minorScore >= StaticData.scoreToGetBonus)
		{
			minorBonusScore = StaticData.bonusReward;
			score += minorBonusScore;
			gameManager.showMinorBonus = true;
		}
	}

	public void CheckYahtzee()
	{
		if (scoreFigurePotential[11] == 50)
		{
			thereIsYahtzee = true;
			if (!isAI)
			{
				gameManager.LaunchYahtzeeAnimation();
			}
		}
		// A repeat Yahtzee earns the bonus only if index 11 was already scored at 50, not if it
		// was scored at 0.
		if (scoreFigurePotential[11] == 50 && figureIsDone[11] && scoreFigureResult[11] == 50)
		{
			newYahtzeeBonus = true;
		}
		else
		{
			newYahtzeeBonus = false;
		}
	}

	/// <summary>
	/// Clears per-turn state only. Scores and filled figures carry over.
	/// </summary>
	public virtual void ResetData()
	{
		rollsLeft = 3;
		figureChosen = -1;
		newYahtzeeBonus = false;
		thereIsYahtzee = false;
	}

	public virtual void LaunchAI()
	{
	}
}
