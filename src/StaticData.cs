/*
 * Holds game settings, flags and player statistics as static fields that every scene reads and
 * writes directly. SaveManager.Load fills the session, coins, name, sound flags and per-mode
 * history arrays from device storage, and SaveGame updates those arrays after each game.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaticData : MonoBehaviour {

    /// <summary>
    /// Stored session count plus one, set by SaveManager.Load.
    /// </summary>
    static public int _session;
    static public int _coins;

    public static bool gameHasStarted = false;
	public static int yahtzeeMode = 0;
	public static int numberOfSides = 6;
	public static int numberOfDices = 5;
	public static int numberOfMinorFigures = 6;
	public static int numberOfMajorFigures = 7;
	/// <summary>
	/// Computed once when the type initializes (6 + 7 = 13), so later changes to the two counts do
	/// not update it.
	/// </summary>
	public static int totalFigures = numberOfMinorFigures + numberOfMajorFigures;

    public static bool bannerLoaded = false;

    public static int numberOfPlayers = 1;

    public static int[] playerProfil = new int[] { 0 };

    public static string[] playerNames;
	public static string myName = "You";

	public static int scoreToGetBonus = 63;
	public static int bonusReward = 35;

	public static bool isAI = false;
	public static bool testRunning = false;
	public static float testTimer;
	public static bool showMovesOfAI = false;
	public static int gamesLeft = 200;
	public static List<int[]> results = new List<int[]> ();
	public static float waitTimer = 0.02f;

    public static bool fromMenu = false;
    public static bool hasMusic = true;
    public static bool hasSound = true;
    public static int diceTexture = 0;

    //History "0" for local, "1" for online
	public static int[] numberOfGames = new int[2];
	public static int[] numberOfWins = new int[2];
	public static int[] bestScore = new int[2];
	public static int[] bestMinorScore = new int[2];
	public static int[] bestMajorScore = new int[2];
	public static int[] average = new int[2];
	public static int[] winRow = new int[2];
	public static int[] yahtzeeRecord = new int[2];

	public static bool testBoard = false;
	public static float dice_roll_time = 0.4f;
	public static bool showTutorial = false;
	public static int tutorialStep = 0;

    public static float screenHeight;
	public static int bannerHeight = 55;
    /// <summary>
    /// SaveManager.SaveGame writes history slot 1 only when this equals "online"; any other value,
    /// including null, uses slot 0.
    /// </summary>
    public static string gameMode;
}
