/*
 * Fills the statistics screen from StaticData. Index 0 of each StaticData array holds training
 * figures and index 1 holds multiplayer figures. PrepareStatisticScreen gathers the first nine
 * Text children of each column and writes one value per row.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticsManager : MonoBehaviour
{
    public GameObject DataTitleBody;
    public GameObject TrainingBody;
    public GameObject TrainingNumbers;
    public GameObject MultiBody;
    public GameObject MultiNumbers;

    Text[] dataTitleText;
    Text[] trainingScore;
    Text[] multiScore;

    int dataNumber = 9;

    public void PrepareStatisticScreen()
    {
        dataTitleText  = new Text[dataNumber];
        trainingScore = new Text[dataNumber];
        multiScore = new Text[dataNumber];

        // Row i of each column is child i, so all three containers need at least nine Text
        // children in the same row order.
        for (int i = 0; i < dataNumber; i++)
        {
            dataTitleText[i]= DataTitleBody.transform.GetChild(i).gameObject.GetComponent<Text>();
            trainingScore[i] = TrainingNumbers.transform.GetChild(i).GetComponent<Text>();
            multiScore[i] = MultiNumbers.transform.GetChild(i).GetComponent<Text>();
        }

        // The training column leaves rows 1, 2 and 7 unwritten; in the multiplayer column these
        // rows hold wins, losses and winRow.
        trainingScore[0].text = StaticData.numberOfGames[0].ToString();
        trainingScore[3].text = StaticData.bestScore[0].ToString();
        trainingScore[4].text = StaticData.bestMinorScore[0].ToString();
        trainingScore[5].text = StaticData.bestMajorScore[0].ToString();
        trainingScore[6].text = StaticData.average[0].ToString();
        trainingScore[8].text = StaticData.yahtzeeRecord[0].ToString();


        multiScore[0].text = StaticData.numberOfGames[1].ToString();
        multiScore[1].text = StaticData.numberOfWins[1].ToString();
        // Losses are games minus wins: 10 games with 6 wins shows 4.
        multiScore[2].text = (StaticData.numberOfGames[1]-StaticData.numberOfWins[1]).ToString();
        multiScore[3].text = StaticData.bestScore[1].ToString();
        multiScore[4].text = StaticData.bestMinorScore[1].ToString();
        multiScore[5].text = StaticData.bestMajorScore[1].ToString();
        multiScore[6].text = StaticData.average[1].ToString();
        multiScore[7].text = StaticData.winRow[1].ToString();
        multiScore[8].text = StaticData.yahtzeeRecord[1].ToString();

    }
}
