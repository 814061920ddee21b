/*
 * Pages through the rules screen. The first four children of CorpusBody are the pages and the
 * first four children of DotsBody are the page dots. Start shows page 0 only. ArrowClickedOn
 * starts a coroutine that fades the current page out, switches it off, steps the index and fades
 * the next page in. UpdateArrowDotDisplay then hides the arrow at either end and lights the
 * current page's dot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RulesManager : MonoBehaviour
{
    Color greyColor;
    public GameObject CorpusBody;

    GameObject[] rulePage;
    int currentPage;
    /// <summary>
    /// Both containers need at least this many children, or Start cannot fill its arrays.
    /// </summary>
    int pageNumber = 4;

    public GameObject LeftButton;
    public GameObject RightButton;

    public GameObject DotsBody;
    Image[] dotImage;

    // Start is called before the first frame update
    void Start()
    {
        ColorUtility.TryParseHtmlString("#6B6B6BFF", out greyColor);

        rulePage = new GameObject[pageNumber];
        dotImage = new Image[pageNumber];
        currentPage = 0;

        for (int i = 0; i < pageNumber; i++)
        {
            rulePage[i] = CorpusBody.transform.GetChild(i).gameObject;
            rulePage[i].SetActive(false);

            dotImage[i] = DotsBody.transform.GetChild(i).GetComponent<Image>();
        }

        rulePage[0].SetActive(true);
        UpdateArrowDotDisplay();
    }

    public void ArrowClickedOn(bool right)
    {
        // A click past the first or last page is ignored.
        if (right && currentPage == pageNumber - 1) { return; }
        if (!right && currentPage == 0) { return; }

        StartCoroutine(MoveToRightOrLeftAnimation(right));
    }
    IEnumerator MoveToRightOrLeftAnimation(bool right)
    {
        PlaySound("click");

        StartCoroutine(StaticMove.ChangeUIAlphaOpacity(rulePage[currentPage], false, 0f, 0.3f));
        // The wait matches the 0.3 s fade, so the page is switched off only after fading.
        yield return new WaitForSeconds(0.3f);
        // A second click during the wait finds the page already moved; past either end it stops.
        if (right ? currentPage == pageNumber - 1 : currentPage == 0) { yield break; }
        rulePage[currentPage].SetActive(false);

        if (right) { currentPage++; }
        else { currentPage--; }

        StartCoroutine(StaticMove.ChangeUIAlphaOpacity(rulePage[currentPage], true, 1f, 0.3f));

        UpdateArrowDotDisplay();
    }
    void UpdateArrowDotDisplay()
    {
        if (currentPage == 0)
        {
            LeftButton.SetActive(false);
        }
        else
        {
            LeftButton.SetActive(true);
        }
        if (currentPage == pageNumber - 1)
        {
            RightButton.SetActive(false);
        }
        else
        {
            RightButton.SetActive(true);
        }

        for (int i = 0; i < pageNumber; i++)
        {
            dotImage[i].color = greyColor;
        }
        // Every dot is greyed first, so only the current one ends up white.
        dotImage[currentPage].color = Color.white;
    }
    void PlaySound(string sound)
    {
        if (SoundManager.instance == null) { return; }
        SoundManager.instance.PlaySound(sound, 1f);
    }
}
