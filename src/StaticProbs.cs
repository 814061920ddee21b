/*
 * Stores precomputed odds that the computer opponent looks up. The tables cover reaching a number
 * of a kind, a full house, and small or large straights, depending on the dice kept and the rolls
 * left. The tables are empty until SetProbs fills them once, and any lookup before that throws
 * KeyNotFoundException. CheckComb reduces a string of distinct kept face values to a key of the
 * straight table, and StraightProbForThisString returns that key's small and large odds.
 * Throughout, rollsLeft 2 selects the first-roll column and rollsLeft 1 the second.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaticProbs : MonoBehaviour
{

    /// <summary>
    /// Keys that CheckComb always replaces with a two-face key contained in them.
    /// </summary>
    public static List<string> combToChange;

    /// <summary>
    /// Keys whose reduction in CheckComb depends on smallDone and rollsLeft.
    /// </summary>
    public static List<string> combToCheck;

    /// <summary>
    /// Accepted as they are. These are exactly the 27 keys that SetStraightProbs adds, so every
    /// string CheckComb returns, except the empty one, can be looked up.
    /// </summary>
    public static List<string> allCombinations;

    public static bool probsSet;

    /// <summary>
    /// Pairs small- and large-straight odds for each roll stage. The constructor takes them in
    /// field order: small first, small second, large first, large second.
    /// </summary>
    public class Prob
    {

        public float smallProbAfterFirstRoll;

        public float smallProbAfterSecondRoll;

        public float largeProbAfterFirstRoll;

        public float largeProbAfterSecondRoll;

        public Prob(float a, float b, float c, float d)
        {
            this.smallProbAfterFirstRoll = a;
            this.smallProbAfterSecondRoll = b;
            this.largeProbAfterFirstRoll = c;
            this.largeProbAfterSecondRoll = d;
        }

    }

    /// <summary>
    /// Keys are ascending face-value strings. Several keys share one Prob instance, so changing a
    /// field on one changes all of them.
    /// </summary>
    private static Dictionary<string, Prob> AllStraightProb;

    /// <summary>
    /// Keys 0–3 are reached as dices − 1 in ProbForThisKind. Each key holds two rows (rolls left 2,
    /// then 1) of five values that sum to 1, and higher keys have more leading zeros.
    /// </summary>
    private static Dictionary<int, float[][]> AllKindProb;

    /// <summary>
    /// Keys 1–4 each hold two values, for rolls left 2 and then 1. ProbForFullHouse uses pos
    /// directly as the key.
    /// </summary>
    private static Dictionary<int, float[]> AllFullHouseProb;

    /// <summary>
    /// Allocates the lists and empty tables only; the odds are filled later by SetProbs.
    /// </summary>
    static StaticProbs()
    {

        combToChange = new List<string>
        {
            "125",
            "256",
            "135",
            "145",
            "236",
            "246",
            "134",
            "346"
        };

        combToCheck = new List<string>
        {
            "456",
            "123",
            "1235",
            "1245",
            "2356",
            "2456",
            "1345",
            "2346"
        };

        allCombinations = new List<string>
        {
            "12",
            "56",
            "25",
            "23",
            "24",
            "45",
            "35",
            "34",
            "235",
            "245",
            "123",
            "124",
            "356",
            "456",
            "234",
            "345",
            "1245",
            "1235",
            "2456",
            "2356",
            "1345",
            "2346",
            "1234",
            "3456",
            "2345",
            "12345",
            "23456"
        };

        probsSet = false;

        AllStraightProb = new Dictionary<string, Prob>();
        AllKindProb = new Dictionary<int, float[][]>();
        AllFullHouseProb = new Dictionary<int, float[]>();

    }

    /// <summary>
    /// The probsSet guard matters because Dictionary.Add throws on a duplicate key, so a second
    /// fill would fail.
    /// </summary>
    public static void SetProbs()
    {

        if (probsSet)
        {
            return;
        }

        SetKindProbs();
        SetFullHouseProbs();
        SetStraightProbs();

        probsSet = true;

    }

    private static void SetKindProbs()
    {
        float[][] a = new float[2][];
        a[0] = new float[] { 0.23256804f, 0.40931976f, 0.27015105f, 0.0792443f, 0.008716874f };
        a[1] = new float[] { 0.48225307f, 0.38580248f, 0.11574074f, 0.015432099f, 0.00077160494f };
        AllKindProb.Add(0, a);
        a = new float[2][];
        a[0] = new float[] { 0f, 0.33489797f, 0.44206533f, 0.19450875f, 0.028527949f };
        a[1] = new float[] { 0f, 0.5787037f, 0.3472222f, 0.06944445f, 0.0046296297f };
        AllKindProb.Add(1, a);
        a = new float[2][];
        a[0] = new float[] { 0f, 0f, 0.48225307f, 0.42438272f, 0.093364194f };
        a[1] = new float[] { 0f, 0f, 0.6944444f, 0.2777778f, 0.027777778f };
        AllKindProb.Add(2, a);
        a = new float[2][];
        a[0] = new float[] { 0f, 0f, 0f, 0.6944444f, 0.30555555f };
        a[1] = new float[] { 0f, 0f, 0f, 0.8333333f, 0.16666667f };
        AllKindProb.Add(3, a);
    }

    private static void SetFullHouseProbs()
    {
        float[] a = new float[] { 0.1836134f, 0.038580246f };
        AllFullHouseProb.Add(1, a);
        a = new float[] { 0.2494856f, 0.09259259f };
        AllFullHouseProb.Add(2, a);
        a = new float[] { 0.21604939f, 0.1388889f };
        AllFullHouseProb.Add(3, a);
        a = new float[] { 0.5555556f, 0.33333334f };
        AllFullHouseProb.Add(4, a);
    }

    private static void SetStraightProbs()
    {
        var a = new Prob(0.19212963f, 0.11111111f, 0.11535494f, 0.027777778f);
        AllStraightProb.Add("12", a);
        AllStraightProb.Add("56", a);
        a = new Prob(0.09284979f, 0.083333336f, 0.18415637f, 0.055555556f);
        AllStraightProb.Add("25", a);
        a = new Prob(0.3287037f, 0.19444445f, 0.18415637f, 0.055555556f);
        AllStraightProb.Add("23", a);
        AllStraightProb.Add("24", a);
        AllStraightProb.Add("45", a);
        AllStraightProb.Add("35", a);
        a = new Prob(0.42352536f, 0.2962963f, 0.18415637f, 0.055555556f);
        AllStraightProb.Add("34", a);
        a = new Prob(0.17824075f, 0.19444445f, 0.2777778f, 0.11111111f);
        AllStraightProb.Add("235", a);
        AllStraightProb.Add("245", a);
        a = new Prob(0.31944445f, 0.25f, 0.16358025f, 0.055555556f);
        AllStraightProb.Add("123", a);
        AllStraightProb.Add("456", a);
        AllStraightProb.Add("124", a);
        AllStraightProb.Add("356", a);
        a = new Prob(0.4814815f, 0.44444445f, 0.2777778f, 0.11111111f);
        AllStraightProb.Add("234", a);
        AllStraightProb.Add("345", a);
        a = new Prob(0f, 0f, 0.30555555f, 0.16666667f);
        AllStraightProb.Add("1245", a);
        AllStraightProb.Add("1235", a);
        AllStraightProb.Add("2356", a);
        AllStraightProb.Add("2456", a);
        a = new Prob(0.25f, 0.16666667f, 0.30555555f, 0.16666667f);
        AllStraightProb.Add("1345", a);
        AllStraightProb.Add("2346", a);
        a = new Prob(0.6944444f, 0.8333333f, 0.30555555f, 0.16666667f);
        AllStraightProb.Add("1234", a);
        AllStraightProb.Add("3456", a);
        a = new Prob(0.44444445f, 0.6666667f, 0.5555556f, 0.33333334f);
        AllStraightProb.Add("2345", a);
        a = new Prob(1f, 1f, 1f, 1f);
        AllStraightProb.Add("12345", a);
        AllStraightProb.Add("23456", a);
    }

    /// <summary>
    /// dices must be 1–4. For rollsleft 2 or 1, the stored row itself is returned, not a copy, so
    /// writing into it changes the table. Any other rollsleft returns a fresh zero array of
    /// StaticData.numberOfDices entries.
    /// </summary>
    public static float[] ProbForThisKind(int dices, int rollsleft)
    {

        if (StaticData.showMovesOfAI)
        {
            UnityEngine.Debug.Log("number of dices : " + dices);
        }
        float[] probs = new float[StaticData.numberOfDices];

        if (rollsleft == 2)
        {

            probs = StaticProbs.AllKindProb[dices - 1][0];
        }
        else if (rollsleft == 1)
        {

            probs = StaticProbs.AllKindProb[dices - 1][1];
        }

        return probs;

    }


    /// <summary>
    /// pos must be 1–4 or the lookup throws. A rollsLeft other than 2 or 1 returns 0.
    /// </summary>
    public static float ProbForFullHouse(int pos, int rollsLeft)
    {

        float prob = 0.0f;

        if (rollsLeft == 2)
        {
            prob = StaticProbs.AllFullHouseProb[pos][0];
        }
        else if (rollsLeft == 1)
        {
            prob = StaticProbs.AllFullHouseProb[pos][1];
        }

        return prob;

    }

    /// <summary>
    /// Returns { small, large } for the stage. An unknown comb throws, and any rollsLeft other than
    /// 2 or 1 logs a message and returns { 0, 0 }.
    /// </summary>
    public static float[] StraightProbForThisString(string comb, int rollsLeft)
    {

        float[] probs = new float[2];

        Prob prob = StaticProbs.AllStraightProb[comb];

        if (rollsLeft == 2)
        {
            probs[0] = prob.smallProbAfterFirstRoll;
            probs[1] = prob.largeProbAfterFirstRoll;
        }
        else if (rollsLeft == 1)
        {
            probs[0] = prob.smallProbAfterSecondRoll;
            probs[1] = prob.largeProbAfterSecondRoll;
        }
        else
        {
            UnityEngine.Debug.Log("pb de roll");
        }

        return probs;
    }

	/// <summary>
	/// comb is expected as ascending distinct faces. Traces: "135" becomes "35"; "1235" with
	/// smallDone false becomes "123"; "123" with smallDone true and rollsLeft 2 becomes "23"; "16"
	/// becomes the empty string. With smallDone true and rollsLeft 1, "1235" comes back unchanged.
	/// </summary>
	public static string CheckComb(string comb, int rollsLeft, bool smallDone)
	{
		bool known = false;
		if (StaticProbs.allCombinations.Contains(comb))
		{
			known = true;
		}
		else if (StaticProbs.combToChange.Contains(comb))
		{
			// Each replacement is a two-face key taken from inside the original string.
			if (comb == "135")
			{
				comb = "35";
			}
			else if (comb == "145")
			{
				comb = "45";
			}
			else if (comb == "236")
			{
				comb = "23";
			}
			else if (comb == "246")
			{
				comb = "24";
			}
			else if (comb == "134" || comb == "346")
			{
				comb = "34";
			}
			else if (comb == "125" || comb == "256")
			{
				comb = "25";
			}
			known = true;
		}
		// The strings produced by the first step are two-face keys that are not in combToCheck, so
		// this step only reduces strings that were accepted unchanged.
		if (known && StaticProbs.combToCheck.Contains(comb))
		{
			if (!smallDone)
			{
				if (comb == "1235")
				{
					comb = "123";
				}
				else if (comb == "1245")
				{
					comb = "245";
				}
				else if (comb == "2356")
				{
					comb = "235";
				}
				else if (comb == "2456")
				{
					comb = "456";
				}
				else if (comb == "1345")
				{
					comb = "345";
				}
				else if (comb == "2346")
				{
					comb = "234";
				}
			}
			else if (rollsLeft == 2)
			{
				if (comb == "123")
				{
					comb = "23";
				}
				else if (comb == "456")
				{
					comb = "45";
				}
			}
		}
		// An empty string means no straight-table entry matches, which callers can test before
		// calling StraightProbForThisString.
		if (!known)
		{
			comb = string.Empty;
		}
		return comb;
	}

}
