using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Balanced computer opponent (type 1): after each roll it tries its scenarios in pickScenario
/// order and plays the first that applies, either holding dice for another roll or scoring.
/// Odds come from StaticProbs, so SetProbs must have run before it decides.
/// </summary>
public class PlayerManager_WiseAI : PlayerManager_BasicAI
{

	// PROFILE
	// With one roll left, a die above the mean of minAverage and maxAverage is kept for chance,
	// and a kind of a face below minAverage is not kept for three or four of a kind.
	public float minAverage;
	// With two rolls left, a die above it is kept for chance.
	public float maxAverage;
	// A made figure scoring at least this is taken rather than rolled again; also the chance total
	// worth aiming at.
	public int minScoreToTarget;
	// On the last roll, when no figure but chance scores at least this, a figure is given up.
	public int breakFigure;
	// Given up first: five of a kind and the minor figures of faces up to this value.
	public int breakHigh;
	// Weight of the five-of-a-kind figure's odds and of keeping it open.
	public float yahtzeeBoost;
	// How much chance must beat the best other figure to be used.
	public int chanceBonus;
	// Weight of the minor figures, for the bonus at StaticData.scoreToGetBonus.
	public float minorBoost;
	// The least worth a plan must have to be followed.
	public int minGoodness;
	// Prefers a sure score over a reroll when in doubt.
	public bool protective;
	// The scenario ids (0..14) in the order they are tried.
	public List<int> pickScenario;

	/// <summary>
	/// Expected worth of each figure when it is left open; scoring below it is a loss.
	/// </summary>
	private static readonly float[] figurePar = { 2f, 5f, 8f, 11f, 14f, 17f, 17f, 9f, 16f, 20f, 16f, 10f, 22f };
	// Mean value of a die rerolled for chance with one roll left, then with two.
	private const float dieMeanOneRoll = 3.5f;
	private const float dieMeanTwoRolls = 4.25f;
	// A plan is followed only if it is worth at least this share of the best plan.
	private const float planShare = 0.8f;

	// State of the dice read at each decision.
	private int[] dice;
	private int[] potential;
	private int[] counts;
	private bool pairFound;
	private bool doublePairFound;
	private bool threeFound;
	private bool bonusAlive;
	private int kindFace;
	private int kindCount;
	private int sureScore;
	private float[][] kindOdds = new float[5][];

	// Plans for scenarios 5 to 8: their worth and the dice they hold.
	private float[] planGoodness = new float[9];
	private List<int>[] planHold = new List<int>[9];
	private float bestPlan;
	private bool plansMade;
	private int scenario = -1;


	public PlayerManager_WiseAI()
	{
		typeOfAI = 1;
		minAverage = 2.3f;
		maxAverage = 3.75f;
		minScoreToTarget = 20;
		breakFigure = 7;
		breakHigh = 2;
		yahtzeeBoost = 1.75f;
		chanceBonus = 3;
		minorBoost = 1f;
		minGoodness = 8;
		protective = false;
		pickScenario = new List<int>();
		for (int i = 0; i < 15; i++)
		{
			pickScenario.Add(i);
		}
		for (int j = 5; j < 9; j++)
		{
			planHold[j] = new List<int>();
		}
	}

	/// <summary>
	/// Tries the scenarios in pickScenario order; the first that applies holds dice (back to step
	/// 0) or scores. Scenario 14 always applies, so it ends the search if the list lacks it.
	/// </summary>
	protected override void GetTheBestMove()
	{
		if (isDone)
		{
			return;
		}
		ReadTheDices();
		for (int i = 0; i < pickScenario.Count; i++)
		{
			if (TryScenario(pickScenario[i]))
			{
				return;
			}
		}
		TryScenario(14);
	}

	/// <summary>
	/// Scores the open figure of best worth.
	/// </summary>
	protected override void PickBestFigureToScore()
	{
		if (dice == null)
		{
			ReadTheDices();
		}
		ScoreFigure(BestFigure());
	}

	private bool TryScenario(int id)
	{
		scenario = id;
		int fig;
		switch (id)
		{
			case 0:
				// Five of a kind: score it, or hold four alike for it.
				if (!YahtzeeStillPays())
				{
					return false;
				}
				if (kindCount == 5 && IsOpen(11))
				{
					ScoreFigure(11);
					return true;
				}
				if (kindCount == 4 && rollsLeft > 0)
				{
					HoldDices(DicesOfFace(kindFace));
					return true;
				}
				return false;
			case 1:
				// Large straight made.
				if (IsOpen(10) && potential[10] > 0)
				{
					ScoreFigure(10);
					return true;
				}
				return false;
			case 2:
				// Full house made.
				if (IsOpen(8) && potential[8] > 0)
				{
					ScoreFigure(8);
					return true;
				}
				return false;
			case 3:
				// Small straight made: the protective profile takes it, the others roll the spare die
				// for the large one while it is open.
				if (!IsOpen(9) || potential[9] == 0)
				{
					return false;
				}
				if (rollsLeft > 0 && IsOpen(10) && !protective)
				{
					HoldDices(RunOfFour());
					return true;
				}
				ScoreFigure(9);
				return true;
			case 4:
				// A made figure worth taking now, unless a plan promises more to the bolder profiles.
				fig = BestFigure();
				if (potential[fig] >= minScoreToTarget && Worth(fig, potential[fig]) >= 0f &&
					(protective || rollsLeft == 0 || PlansBelow(potential[fig])))
				{
					ScoreFigure(fig);
					return true;
				}
				return false;
			case 5:
			case 6:
			case 7:
			case 8:
				// Keep a kind, a face for its minor figure, a straight draw or a full-house pattern.
				if (PlanApplies(id))
				{
					HoldDices(planHold[id]);
					return true;
				}
				return false;
			case 9:
				return KeepHighDicesForChance();
			case 10:
				// Keep the most common face, even a weak pair.
				if (rollsLeft > 0 && kindCount >= 2 && kindCount < 5 &&
					(IsOpen(kindFace) || IsOpen(6) || IsOpen(7) || YahtzeeStillPays()))
				{
					HoldDices(DicesOfFace(kindFace));
					return true;
				}
				return false;
			case 11:
				// Start over: reroll every die on the first reroll.
				if (rollsLeft >= 2)
				{
					HoldDices(new List<int>());
					return true;
				}
				return false;
			case 12:
				// Score the best figure that scores: on the last roll, or earlier for the protective
				// profile when it scores at least its worth.
				fig = BestFigure();
				if (potential[fig] > 0 && (rollsLeft == 0 || (protective && Worth(fig, potential[fig]) >= 0f)))
				{
					ScoreFigure(fig);
					return true;
				}
				return false;
			case 13:
				return GiveUpAFigure();
			case 14:
				// Last resort: reroll everything, or score the figure of best worth.
				if (rollsLeft > 0)
				{
					HoldDices(new List<int>());
				}
				else
				{
					PickBestFigureToScore();
				}
				return true;
		}
		return false;
	}

	/// <summary>
	/// Reads the dice on the table: counts, flags, bonus state and the best sure score.
	/// </summary>
	private void ReadTheDices()
	{
		dice = (int[])diceManager.diceResult.Clone();
		// The potential array is shared by ScoreManager, so a copy is kept before it is refreshed
		// for the counts and flags of these same dice.
		potential = (int[])scoreFigurePotential.Clone();
		ScoreManager.PotentialScoreForThisFigure(dice);
		counts = ScoreManager.numberOfDiceWithThisSide.ToArray();
		ScoreManager.CheckTheDicesCombinations();
		pairFound = ScoreManager.pair;
		doublePairFound = ScoreManager.doublePair;
		threeFound = ScoreManager.three;

		// Most common face; the higher face wins a tie.
		kindFace = 0;
		kindCount = 0;
		for (int f = 0; f < numberOfSides; f++)
		{
			if (counts[f] >= kindCount)
			{
				kindFace = f;
				kindCount = counts[f];
			}
		}

		// The bonus is alive while it is not earned and fours in every open minor would reach it.
		int reach = minorScore;
		for (int m = 0; m < numberOfMinorFigures; m++)
		{
			if (IsOpen(m))
			{
				reach += 4 * (m + 1);
			}
		}
		bonusAlive = minorBonusScore == 0 && reach >= StaticData.scoreToGetBonus;

		sureScore = 0;
		for (int i = 0; i < totalFigures; i++)
		{
			if (i != 12 && IsOpen(i) && potential[i] > sureScore)
			{
				sureScore = potential[i];
			}
		}

		for (int k = 0; k < kindOdds.Length; k++)
		{
			kindOdds[k] = null;
		}
		plansMade = false;
	}

	/// <summary>
	/// Works out the plans of scenarios 5 to 8 once per decision, when first needed.
	/// </summary>
	private void MakePlans()
	{
		if (plansMade)
		{
			return;
		}
		plansMade = true;
		bestPlan = 0f;
		for (int j = 5; j < 9; j++)
		{
			planHold[j].Clear();
			planGoodness[j] = 0f;
			if (rollsLeft > 0)
			{
				planGoodness[j] = MakePlan(j);
			}
			if (planGoodness[j] > bestPlan)
			{
				bestPlan = planGoodness[j];
			}
		}
	}

	/// <summary>
	/// Fills the hold list of plan id and returns its worth, 0 if it does not fit the dice.
	/// </summary>
	private float MakePlan(int id)
	{
		if (id == 5)
		{
			// A kind for three of a kind, four of a kind or five of a kind.
			if (kindCount < 2 || kindCount > 4)
			{
				return 0f;
			}
			planHold[id].AddRange(DicesOfFace(kindFace));
			return KindGoodness(kindFace, kindCount);
		}
		if (id == 6)
		{
			// The open minor face with the best expected score.
			float best = 0f;
			int bestFace = -1;
			for (int f = 0; f < numberOfMinorFigures; f++)
			{
				if (IsOpen(f) && counts[f] >= 2 && counts[f] < 5)
				{
					float g = ExpectedCount(counts[f]) * (f + 1) * minorBoost;
					if (g > best)
					{
						best = g;
						bestFace = f;
					}
				}
			}
			if (bestFace >= 0)
			{
				planHold[id].AddRange(DicesOfFace(bestFace));
			}
			return best;
		}
		if (id == 7)
		{
			return StraightPlan(planHold[id]);
		}
		// Full-house pattern: 1 nothing, 2 a pair, 3 three alike, 4 two pairs.
		if (!IsOpen(8) || potential[8] > 0)
		{
			return 0f;
		}
		int pos = 1;
		if (doublePairFound)
		{
			pos = 4;
			for (int f = 0; f < numberOfSides; f++)
			{
				if (counts[f] == 2)
				{
					planHold[id].AddRange(DicesOfFace(f));
				}
			}
		}
		else if (threeFound)
		{
			pos = 3;
			planHold[id].AddRange(DicesOfFace(kindFace));
		}
		else if (pairFound)
		{
			pos = 2;
			planHold[id].AddRange(DicesOfFace(kindFace));
		}
		else if (kindCount == 4)
		{
			// Three of the four alike are kept.
			pos = 3;
			planHold[id].AddRange(DicesOfFace(kindFace));
			planHold[id].RemoveAt(3);
		}
		return StaticProbs.ProbForFullHouse(pos, rollsLeft) * 25f;
	}

	private bool PlansBelow(int score)
	{
		MakePlans();
		return bestPlan < score;
	}

	private bool PlanApplies(int id)
	{
		MakePlans();
		float g = planGoodness[id];
		if (rollsLeft == 0 || planHold[id].Count == 0)
		{
			return false;
		}
		if (g < minGoodness || g < bestPlan * planShare)
		{
			return false;
		}
		// In doubt the protective profile keeps a sure score rather than a weaker plan.
		if (protective && g < sureScore)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Worth of keeping count dice of face: five of a kind's odds, then three or four of a kind.
	/// </summary>
	private float KindGoodness(int face, int count)
	{
		float[] p = KindOdds(count);
		float g = 0f;
		int value = face + 1;
		if (YahtzeeStillPays())
		{
			g += p[4] * 50f * yahtzeeBoost;
		}
		if (value >= minAverage && (IsOpen(6) || IsOpen(7)))
		{
			// Three of a kind counts from 3 alike, four of a kind only from 4.
			int from = IsOpen(6) ? 3 : 4;
			for (int k = from; k <= 5; k++)
			{
				g += p[k - 1] * (k * value + (5 - k) * dieMeanOneRoll);
			}
		}
		return g;
	}

	/// <summary>
	/// Best straight draw among the faces shown; fills hold with one die of each face kept.
	/// </summary>
	private float StraightPlan(List<int> hold)
	{
		bool smallOpen = IsOpen(9);
		bool largeOpen = IsOpen(10);
		if (!smallOpen && !largeOpen)
		{
			return 0f;
		}
		float best = 0f;
		string bestComb = string.Empty;
		// Every set of distinct faces shown, as ascending 1-based digits.
		for (int mask = 1; mask < (1 << numberOfSides); mask++)
		{
			string faces = string.Empty;
			bool shown = true;
			for (int f = 0; f < numberOfSides; f++)
			{
				if ((mask & (1 << f)) != 0)
				{
					if (counts[f] == 0)
					{
						shown = false;
						break;
					}
					faces += (f + 1).ToString();
				}
			}
			if (!shown || faces.Length < 2)
			{
				continue;
			}
			string comb = StaticProbs.CheckComb(faces, rollsLeft, !smallOpen);
			if (comb == string.Empty)
			{
				continue;
			}
			float[] p = StaticProbs.StraightProbForThisString(comb, rollsLeft);
			float g = (smallOpen ? p[0] * 30f : 0f) + (largeOpen ? p[1] * 40f : 0f);
			if (g > best)
			{
				best = g;
				bestComb = comb;
			}
		}
		for (int c = 0; c < bestComb.Length; c++)
		{
			hold.Add(FirstDiceOfFace(bestComb[c] - '1'));
		}
		return best;
	}

	private bool KeepHighDicesForChance()
	{
		if (rollsLeft == 0 || !IsOpen(12))
		{
			return false;
		}
		float high = rollsLeft >= 2 ? maxAverage : (minAverage + maxAverage) * 0.5f;
		float mean = rollsLeft >= 2 ? dieMeanTwoRolls : dieMeanOneRoll;
		List<int> hold = new List<int>();
		float expected = 0f;
		for (int i = 0; i < numberOfDices; i++)
		{
			if (dice[i] + 1 > high)
			{
				hold.Add(i);
				expected += dice[i] + 1;
			}
			else
			{
				expected += mean;
			}
		}
		if (hold.Count == 0 || expected < minScoreToTarget)
		{
			return false;
		}
		HoldDices(hold);
		return true;
	}

	/// <summary>
	/// On the last roll, when nothing but chance scores at least breakFigure, the cheapest of five
	/// of a kind and the low minor figures is given up.
	/// </summary>
	private bool GiveUpAFigure()
	{
		if (rollsLeft > 0 || sureScore >= breakFigure)
		{
			return false;
		}
		int fig = -1;
		float best = 0f;
		for (int i = 0; i < totalFigures; i++)
		{
			bool candidate = i == 11 || (i < numberOfMinorFigures && i + 1 <= breakHigh);
			if (candidate && IsOpen(i))
			{
				float w = Worth(i, potential[i]);
				if (fig < 0 || w > best)
				{
					fig = i;
					best = w;
				}
			}
		}
		if (fig < 0)
		{
			return false;
		}
		ScoreFigure(fig);
		return true;
	}

	/// <summary>
	/// Open figure of best worth for the dice read.
	/// </summary>
	private int BestFigure()
	{
		int fig = -1;
		float best = 0f;
		for (int i = 0; i < totalFigures; i++)
		{
			if (!IsOpen(i))
			{
				continue;
			}
			float w = Worth(i, potential[i]);
			if (fig < 0 || w > best)
			{
				fig = i;
				best = w;
			}
		}
		return fig;
	}

	/// <summary>
	/// Score minus what the figure is expected to bring if left open.
	/// </summary>
	private float Worth(int fig, int score)
	{
		float w = score - figurePar[fig];
		if (fig < numberOfMinorFigures)
		{
			// Three of a face keeps pace with the bonus; above or below it moves the bonus odds.
			if (bonusAlive)
			{
				w += minorBoost * (score - 3 * (fig + 1));
			}
		}
		else if (fig == 11)
		{
			// Five of a kind is worth less open as the game runs out.
			w = score - figurePar[fig] * yahtzeeBoost * figuresLeft / totalFigures;
		}
		else if (fig == 12)
		{
			w -= chanceBonus;
		}
		return w;
	}

	/// <summary>
	/// Five of a kind still pays while its figure is open or was scored as 50 (extra bonus).
	/// </summary>
	private bool YahtzeeStillPays()
	{
		return IsOpen(11) || scoreFigureResult[11] == 50;
	}

	private bool IsOpen(int fig)
	{
		return !figureIsDone[fig] && figureToDo.Contains(fig);
	}

	/// <summary>
	/// Chance to end with 1 to 5 dice of a face when kept are kept, read once per decision.
	/// </summary>
	private float[] KindOdds(int kept)
	{
		if (kindOdds[kept] == null)
		{
			kindOdds[kept] = StaticProbs.ProbForThisKind(kept, rollsLeft);
		}
		return kindOdds[kept];
	}

	private float ExpectedCount(int kept)
	{
		float[] p = KindOdds(kept);
		float e = 0f;
		for (int k = 1; k <= 5; k++)
		{
			e += k * p[k - 1];
		}
		return e;
	}

	private List<int> DicesOfFace(int face)
	{
		List<int> list = new List<int>();
		for (int i = 0; i < numberOfDices; i++)
		{
			if (dice[i] == face)
			{
				list.Add(i);
			}
		}
		return list;
	}

	private int FirstDiceOfFace(int face)
	{
		for (int i = 0; i < numberOfDices; i++)
		{
			if (dice[i] == face)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// One die of each face of the first run of four faces shown.
	/// </summary>
	private List<int> RunOfFour()
	{
		List<int> list = new List<int>();
		for (int start = 0; start + 4 <= numberOfSides; start++)
		{
			if (counts[start] > 0 && counts[start + 1] > 0 && counts[start + 2] > 0 && counts[start + 3] > 0)
			{
				for (int f = start; f < start + 4; f++)
				{
					list.Add(FirstDiceOfFace(f));
				}
				break;
			}
		}
		return list;
	}

	/// <summary>
	/// Holds exactly the dice listed and goes back to step 0 for another roll; with every die held
	/// or no roll left it scores instead.
	/// </summary>
	private void HoldDices(List<int> hold)
	{
		if (rollsLeft == 0 || hold.Count >= numberOfDices)
		{
			PickBestFigureToScore();
			return;
		}
		diceManager.LockDicesForAI(hold);
		numberOfDicesLocked = 0;
		for (int i = 0; i < numberOfDices; i++)
		{
			diceIsLocked[i] = hold.Contains(i);
			if (diceIsLocked[i])
			{
				numberOfDicesLocked++;
			}
		}
		if (StaticData.showMovesOfAI)
		{
			UnityEngine.Debug.Log("AI " + typeOfAI + " dice " + DicesText() + " scenario " + scenario + ": hold " + HoldText(hold));
		}
		dice = null;
		step--;
	}

	private void ScoreFigure(int fig)
	{
		if (StaticData.showMovesOfAI)
		{
			UnityEngine.Debug.Log("AI " + typeOfAI + " dice " + DicesText() + " scenario " + scenario + ": score figure " + fig + " for " + scoreFigurePotential[fig]);
		}
		figureToDo.Remove(fig);
		figureChosen = fig;
		gameManager.figureSelected = fig;
		ValidateScoreForThisFigure();
		isDone = true;
		dice = null;
	}

	private string DicesText()
	{
		string text = string.Empty;
		for (int i = 0; i < numberOfDices; i++)
		{
			text += diceManager.diceResult[i] + 1;
		}
		return text;
	}

	private string HoldText(List<int> hold)
	{
		string text = string.Empty;
		for (int i = 0; i < hold.Count; i++)
		{
			text += diceManager.diceResult[hold[i]] + 1;
		}
		return text == string.Empty ? "none" : text;
	}
}
