/*
 * Plays a turn as a simple random AI through a two-step state machine driven by repeated LaunchAI
 * calls. Step 0 rolls. Step 1 either scores or toggles a random set of dice locks and drops back
 * to step 0 to roll again. It scores a random unused figure once rolls run out or all dice are
 * locked, then sets isDone.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerManager_BasicAI : PlayerManager
{

	public int typeOfAI;
	public List<int> diceToSwitch = new List<int>();
	public List<int> figureToDo = new List<int>();
	private int figure;
	private int scoreForThisFigure;
	public int step;
	public int numberOfDices = StaticData.numberOfDices;
	public int numberOfDicesLocked;
	public bool isDone;
	/// <summary>
	/// Mirrors the lock state sent to DiceManager, so toggles can be tracked without querying it.
	/// </summary>
	public bool[] diceIsLocked = new bool[5];
	

	public PlayerManager_BasicAI()
	{
		isAI = true;
		for (int i = 0; i < StaticData.totalFigures; i++)
		{
			figureToDo.Add(i);
		}
		for (int j = 0; j < numberOfDices; j++)
		{
			diceIsLocked[j] = false;
		}
	}

	public override void LaunchAI()
	{
		DoAI();
	}

	protected void DoAI()
	{
		if (step == 0)
		{
			RollTheDices();
		}
		else if (step == 1)
		{
			GetTheBestMove();
		}
	}

	protected void RollTheDices()
	{
		// Advancing step here makes the next LaunchAI call decide a move instead of rolling again.
		step++;
		scoreFigurePotential = ScoreManager.PotentialScoreForThisFigure(diceManager.RollTheDices(StaticData.showMovesOfAI));
		CheckYahtzee();
		rollsLeft--;
	}

	protected virtual void GetTheBestMove()
	{
		if (rollsLeft == 0)
		{
			PickBestFigureToScore();
		}
		else
		{
			diceToSwitch.Clear();
			for (int i = 0; i < numberOfDices; i++)
			{
				// Each die has a 50% chance of having its lock toggled.
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					diceToSwitch.Add(i);
				}
			}
			for (int j = 0; j < diceToSwitch.Count; j++)
			{
				diceManager.LockOrUnlockThisDice(diceToSwitch[j]);
				if (diceIsLocked[diceToSwitch[j]])
				{
					diceIsLocked[diceToSwitch[j]] = false;
					numberOfDicesLocked--;
				}
				else
				{
					diceIsLocked[diceToSwitch[j]] = true;
					numberOfDicesLocked++;
				}
			}
			// Example: dice 1 and 3 toggle from unlocked to locked, so the count is 2. With 5 dice
			// that is not all of them, so step returns to 0 for another roll.
			if (numberOfDicesLocked == numberOfDices)
			{
				PickBestFigureToScore();
			}
			else
			{
				step--;
			}
		}
	}

	protected virtual void PickBestFigureToScore()
	{
		figure = figureToDo[UnityEngine.Random.Range(0, figureToDo.Count)];
		// Removing the figure means each figure is scored exactly once over the game.
		figureToDo.Remove(figure);
		// ValidateScoreForThisFigure reads figureChosen; the board display reads figureSelected.
		figureChosen = figure;
		gameManager.figureSelected = figure;
		ValidateScoreForThisFigure();
		isDone = true;
	}


	/// <summary>
	/// Also resets the lock mirror, count and step, so the next turn starts with a roll and all
	/// dice unlocked.
	/// </summary>
	public override void ResetData()
	{
		figureChosen = -1;
		isDone = false;
		rollsLeft = 3;
		numberOfDicesLocked = 0;
		step = 0;
		thereIsYahtzee = false;
		for (int i = 0; i < numberOfDices; i++)
		{
			diceIsLocked[i] = false;
		}
	}
}
