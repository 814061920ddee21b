/*
 * Persists the session counter, coins and local/online statistics in PlayerPrefs as JSON strings.
 * Load runs first: it reads or creates "json_save" and sets the session and coins. It then copies
 * the stored history into the StaticData arrays, reads the sound and music flags, and reports
 * whether this was a first launch. SaveGame runs after a game: it reloads the stored history,
 * updates the StaticData slot for the current mode, and writes the changed keys back. The short
 * history keys map to games, wins, best total, best minor, best major, average, win streak and
 * yahtzee record.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;


public class SaveManager : MonoBehaviour
{

    /// <summary>
    /// Default save used when no "json_save" key exists; Load reads only "c" (coins) and "s"
    /// (session).
    /// </summary>
    public static string init_json_save = "{\"c\":0,\"s\":0,\"dse\":0}";

    public static string init_json_history = "{\"g\":{},\"w\":{},\"b\":{},\"mi\":{},\"ma\":{},\"a\":{},\"r\":{},\"y\":{}}";

    /// <summary>
    /// Returns true only when "json_save" was absent, i.e. on the first launch on this device.
    /// </summary>
    public static bool Load()
    {

        var first = true;

        JSONNode jsonsave = JSON.Parse(init_json_save);

        if (PlayerPrefs.HasKey("json_save"))
        {
            jsonsave = JSON.Parse(PlayerPrefs.GetString("json_save"));
            first = false;
            StaticData.myName = PlayerPrefs.GetString("name");
        }
        else
        {
            // On first launch the app version and the default name are stored alongside the save.
            PlayerPrefs.SetString("first_version", Application.version);
            StaticData.myName = "You";
            PlayerPrefs.SetString("name", StaticData.myName);
        }

        // The session is the stored count plus one, e.g. "s":4 gives _session 5.
        StaticData._session = jsonsave["s"].AsInt + 1;
		StaticData._coins = jsonsave ["c"].AsInt;

		// Writing the save back makes the key exist, so the next Load takes the non-first branch.
		PlayerPrefs.SetString("json_save", jsonsave.ToString());

		JSONNode jsonhistory = JSON.Parse(init_json_history);

		// Without a stored history the StaticData arrays keep their current values.
		if (PlayerPrefs.HasKey ("json_history")) {
			jsonhistory = JSON.Parse (PlayerPrefs.GetString ("json_history"));
			for (int i = 0; i < 2; i++) {
				StaticData.numberOfGames[i] = jsonhistory ["g"] [(i).ToString ()];
				StaticData.numberOfWins[i] = jsonhistory ["w"] [(i).ToString ()];
				StaticData.bestScore[i] = jsonhistory ["b"] [(i).ToString ()];
				StaticData.bestMinorScore[i] = jsonhistory ["mi"] [(i).ToString ()];
				StaticData.bestMajorScore[i] = jsonhistory ["ma"] [(i).ToString ()];
				StaticData.average[i] = jsonhistory ["a"] [(i).ToString ()];
				StaticData.winRow[i] = jsonhistory ["r"] [(i).ToString ()];
				StaticData.yahtzeeRecord[i] = jsonhistory ["y"] [(i).ToString ()];
			}
		}

        // Only the presence of these keys matters; their stored values are never read.
        if (PlayerPrefs.HasKey("nosound"))
        {
            StaticData.hasSound = false;
        }
        else
        {
            StaticData.hasSound = true;
        }

        if (PlayerPrefs.HasKey("nomusic"))
        {
            StaticData.hasMusic = false;
        }
        else
        {
            StaticData.hasMusic = true;
        }

        return first;
    }

    /// <summary>
    /// playerStats must hold at least four values: [0] minor score, [1] major score, [2] total and
    /// [3] yahtzee count, each compared against its per-mode record.
    /// </summary>
    public static void SaveGame(List<int> playerStats, string result)
    {

        JSONNode jsonhistory = JSON.Parse("{}");

        if (PlayerPrefs.HasKey("json_history"))
        {
            jsonhistory = JSON.Parse(PlayerPrefs.GetString("json_history"));
        }

		// Slot 0 is local play and slot 1 online, matching the history arrays in StaticData.
		int i = 0;

		if (StaticData.gameMode == "online")
        {
            i = 1;
        }

		StaticData.numberOfGames[i]++;
		jsonhistory ["g"][(i).ToString()].AsInt = StaticData.numberOfGames[i];

        // Any result other than "win", including a draw, resets the win streak to 0.
        if (result == "win")
        {
			StaticData.numberOfWins [i]++;
			StaticData.winRow [i]++;
			jsonhistory ["w"][(i).ToString()].AsInt = StaticData.numberOfWins[i];
			jsonhistory ["r"][(i).ToString()].AsInt = StaticData.winRow[i];
		}
        else
        {
			StaticData.winRow [i] = 0;
			jsonhistory ["r"][(i).ToString()].AsInt = 0;
		}

        int s = playerStats[0];

        if(s > StaticData.bestMinorScore[i])
        {
			StaticData.bestMinorScore [i] = s;
			jsonhistory ["mi"][(i).ToString()].AsInt = s;
        }

		if (playerStats [1] > StaticData.bestMajorScore [i]) {
			StaticData.bestMajorScore [i] = playerStats [1];
			jsonhistory ["ma"][(i).ToString()].AsInt = playerStats[1];
		}

		if (playerStats [2] > StaticData.bestScore [i]) {
			StaticData.bestScore [i] = playerStats [2];
			jsonhistory ["b"][(i).ToString()].AsInt = playerStats[2];
		}

		if (playerStats [3] > StaticData.yahtzeeRecord [i]) {
			StaticData.yahtzeeRecord [i] = playerStats [3];
			jsonhistory ["y"][(i).ToString()].AsInt = playerStats[3];
		}

		// Running integer average: new = old + (total − old) / games, with games already
		// incremented above. E.g. old 200, total 230, games 3 gives 200 + 30/3 = 210. On the first
		// game, games = 1 makes the average equal the total. Integer division drops remainders, so
		// old 200 with total 201 over 3 games stays 200.
		StaticData.average [i] = StaticData.average [i] + (playerStats [2] - StaticData.average [i]) / StaticData.numberOfGames[i];
		jsonhistory ["a"][(i).ToString()].AsInt = StaticData.average[i];

        // Keys not touched above keep the values loaded from the stored history.
        PlayerPrefs.SetString("json_history", jsonhistory.ToString());

    }

}
