/// <summary>
/// Sets up the wise AI as type 2 for aggressive play: higher targets, a 2.5 Yahtzee boost, chance
/// bonus 5, protective off, and its own figure pick order.
/// </summary>
public class PlayerManager_AggressiveAI : PlayerManager_WiseAI
{
	public PlayerManager_AggressiveAI()
	{
		typeOfAI = 2;
		minAverage = 2.6f;
		maxAverage = 4f;
		minScoreToTarget = 23;
		breakFigure = 5;
		yahtzeeBoost = 2.5f;
		chanceBonus = 5;
		minorBoost = 0.6f;
		minGoodness = 10;
		breakHigh = 4;
		protective = false;
		pickScenario = new System.Collections.Generic.List<int>
		{
			0,
			1,
			2,
			3,
			4,
			5,
			6,
			8,
			7,
			9,
			11,
			10,
			12,
			13,
			14
		};
	}
}
