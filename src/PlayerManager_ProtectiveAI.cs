/// <summary>
/// Sets up the wise AI for protective play as type 3: lower average and score targets, a larger
/// minor boost, a Yahtzee boost of 1, and its own figure pick order.
/// </summary>
public class PlayerManager_ProtectiveAI : PlayerManager_WiseAI
{
	public PlayerManager_ProtectiveAI()
	{
		typeOfAI = 3;
		minAverage = 2f;
		maxAverage = 3.5f;
		minScoreToTarget = 16;
		breakFigure = 10;
		yahtzeeBoost = 1f;
		chanceBonus = 2;
		minorBoost = 1.4f;
		minGoodness = 6;
		protective = true;
		pickScenario = new System.Collections.Generic.List<int>
		{
			0,
			1,
			2,
			3,
			4,
			6,
			7,
			5,
			8,
			9,
			10,
			11,
			13,
			12,
			14
		};
	}
}
