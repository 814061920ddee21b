/*
 * Runs a numbered, step-by-step tutorial on top of the game screen. ManageTutorial starts the
 * coroutine named "ManageStepTuto" plus StaticData.tutorialStep, lets GameManager adjust the
 * board, then increments the step. Steps 0–4 drive the first panel (Tutorial1*), and steps 5–15
 * drive the second panel (Tutorial2*). Each step swaps the text from StaticLangage.tutoSentence,
 * enables or disables buttons, and after a delay starts scale-bounce and arrow animations. Those
 * animations run until the shared flags isBouncing and arrowIsBouncing are cleared. PrepareTuto
 * must run before any step, because the steps use the Text and button references it caches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutorialManager : MonoBehaviour {
    public Camera cam;
    public GameManager gameManager;
    public DiceManager diceManager;
    public ScreenManager screenManager;
    public GameObject Tutorial1Container;
    public GameObject Tutorial1BG;
    public GameObject Tutorial1BlueBG;
    public GameObject Tutorial1Body;
    public GameObject TutoArrow1;
    public GameObject TutoArrow2;
    public GameObject Tutorial2Container;
    public GameObject Tutorial2Body;
    public GameObject Tutorial2BG;
    public GameObject Tuto1Button;
    public GameObject Tuto2Button;
    public GameObject DiceBody;
    public GameObject BigBlackBG;
    public GameObject ActionController;
    public GameObject DiceController;
    /// <summary>
    /// Sampled once per one-second cycle; its value times 0.12 (objects) or 0.15 (dice) is added to
    /// the object's starting scale.
    /// </summary>
    public AnimationCurve BounceManyTimes;
    [HideInInspector]
    public GameObject ArrowTarget;

    private GameObject Tuto1ButtonBody, Tuto2ButtonBody;
    private GameObject RollBody;
    private GameObject RollButton;
    private GameObject PlayBody;
    private GameObject PlayButton;
    private Text tuto1Text;
    private Text tuto2Text;
    /// <summary>
    /// One flag for every running MakeObjectScaleBouncing loop, so clearing it stops them all at
    /// the same time.
    /// </summary>
    private bool isBouncing;
    /// <summary>
    /// Overwritten on every ManageTutorial call; only step 15 reads it, so the argument of the call
    /// that starts step 15 decides whether the rules screen opens.
    /// </summary>
    private bool showRules;
    private bool[] diceIsTouched = new bool[3];
    /// <summary>
    /// Index 0 belongs to TutoArrow1 and index 1 to TutoArrow2; each arrow stays shown while its
    /// flag is true.
    /// </summary>
    private bool[] arrowIsBouncing = new bool[2];

    /// <summary>
    /// Caches the Text of both panels and the first child of each tutorial button;
    /// DisplayTutoButton and the bounces act on that first child, the "body".
    /// </summary>
    public void PrepareTuto() {
        tuto1Text = Tutorial1Body.GetComponentInChildren<Text>();
        tuto2Text = Tutorial2Body.GetComponentInChildren<Text>();
        Tuto1ButtonBody = Tuto1Button.transform.GetChild(0).gameObject;
        Tuto2ButtonBody = Tuto2Button.transform.GetChild(0).gameObject;

        RollBody = gameManager.RollBody; RollButton = gameManager.RollButton;
        PlayButton = gameManager.PlayButton; PlayBody = gameManager.PlayBody;

        if(StaticData.tutorialStep > 4) {
            for(int i = 0; i < 3; i++) {
                diceIsTouched[i] = false;
            }
        }
        // Clears both arrow flags so that stale values cannot satisfy or block CheckDiceAndArrow.
        arrowIsBouncing[0] = false; arrowIsBouncing[1] = false;
    }

    //Adapter la taille des objets après avoir changer le format d'écran
    public void AdaptSizePositionTutoElements(float scale) {
        // Z stays at 1 so only the on-screen width and height are scaled.
        Vector3 tempScale = new Vector3(scale, scale, 1f);

        // Places the first panel 6 units below the dice controller's anchored y; for example, a
        // controller at y = -300 puts the panel at (0, -306).
        Tutorial1Body.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, DiceController.GetComponent<RectTransform>().anchoredPosition.y - 6f);
        Tutorial1Body.GetComponent<RectTransform>().localScale = tempScale;
        // Relies on the container's fifth child (index 4) keeping its place in the hierarchy.
        Tutorial1Container.transform.GetChild(4).GetComponent<RectTransform>().localScale = tempScale;
        
        // The tutorial buttons take the action controller's spot; steps 0 and 12 hide that
        // controller while a tutorial button is shown.
        Tuto1Button.GetComponent<RectTransform>().anchoredPosition = ActionController.GetComponent<RectTransform>().anchoredPosition;
        Tuto1Button.GetComponent<RectTransform>().localScale = tempScale;

        // Puts the second panel 10 units in from the left, with its top 5 units into the top menu;
        // a 120-unit menu gives y = -115.
        Tutorial2Body.GetComponent<RectTransform>().anchoredPosition = new Vector2(10f, -gameManager.TopMenuContainer.GetComponent<RectTransform>().sizeDelta.y + 5f);
        Tuto2Button.GetComponent<RectTransform>().anchoredPosition = ActionController.GetComponent<RectTransform>().anchoredPosition;
        Tuto2Button.GetComponent<RectTransform>().localScale = tempScale;
    }

    /// <summary>
    /// The coroutine runs up to its first yield before the increment below, so that part still sees
    /// the old step. After yielding it sees step + 1. That is why each step checks tutorialStep ==
    /// its own number + 1 before starting attention animations: if the player has advanced again
    /// meanwhile, the check fails and the animations are not started. Example: step 3 starts,
    /// tutorialStep becomes 4, and ManageStepTuto3 bounces the button only if it is still 4.
    /// </summary>
    public void ManageTutorial(bool show = false) {
        int tutoStep = StaticData.tutorialStep;

        // Clearing these ends every object bounce, restoring its scale, and hides every arrow on
        // their next frame, before the new step can start its own.
        isBouncing = false;
        arrowIsBouncing[0] = false; arrowIsBouncing[1] = false;
        showRules = show;
        StartCoroutine("ManageStepTuto" + tutoStep);

        // Runs while StaticData.tutorialStep still holds the number of the step just started.
        gameManager.ApplyModificationsDuringTutorial();

        StaticData.tutorialStep++;
    }

    /// <summary>
    /// Active gives a clickable button at full height with a 5-unit drop shadow and full opacity.
    /// Inactive blocks clicks, pulls the top edge down 10 units, removes the shadow and sets
    /// opacity to 40%.
    /// </summary>
    void DisplayTutoButton(GameObject Button, bool active) {
        Button.GetComponentInChildren<Button>().enabled = active;
        if(active) {
            Button.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            Button.GetComponentInChildren<Shadow>().effectDistance = new Vector2(0f, -5f);
            Button.GetComponent<CanvasGroup>().alpha = 1f;
        } else {
            Button.GetComponent<RectTransform>().offsetMax = new Vector2(0f, -10f);
            Button.GetComponentInChildren<Shadow>().effectDistance = Vector2.zero;
            Button.GetComponent<CanvasGroup>().alpha = 0.4f;
        }
    }

    /// <summary>
    /// Time t wraps to 0 every s = 1 second, so the curve repeats. With an origin of 1 and a curve
    /// value of 0.5, the scale is 1.06. Because it sets isBouncing itself, it must start after
    /// ManageTutorial has cleared the flag, which the steps ensure by waiting first. The starting x
    /// scale is used for both axes and restored on exit.
    /// </summary>
    public IEnumerator MakeObjectScaleBouncing(GameObject obj) {
        isBouncing = true;
        RectTransform rect = obj.GetComponent<RectTransform>();
        float t = 0f, s = 1f, originScale = rect.localScale.x;
        while(isBouncing) {
            if(t >= s) {
                t = 0f;
            }

            float tempScale = originScale + 0.12f * BounceManyTimes.Evaluate(t / s);
            rect.localScale = new Vector3(tempScale, tempScale, 1f);                   
            
            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        rect.localScale = new Vector3(originScale, originScale, 1f);
    }

    /// <summary>
    /// Bounces a die for as long as DiceManager reports that it can be rolled; once the player uses
    /// it, the scale is restored and the die's arrow is cleared.
    /// </summary>
    IEnumerator MakeDieScaleBouncing(int pos) {
        RectTransform rect = diceManager.diceImage[pos].GetComponent<RectTransform>();
        float t = 0f, s = 1f, originScale = rect.localScale.x;
        while(diceManager.diceCanBeRolled[pos]) {
            if(t >= s) {
                t = 0f;
            }

            float tempScale = originScale + 0.15f * BounceManyTimes.Evaluate(t / s);
            rect.localScale = new Vector3(tempScale, tempScale, 1f);

            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        rect.localScale = new Vector3(originScale, originScale, 1f);
        //Vérifier si les deux flèches ont disparu
        if(CheckDiceAndArrow(pos)) {
            ManageTutorial();
        }
    }

    /// <summary>
    /// Dice 0 and 1 clear arrow 0 and die 3 clears arrow 1; any other index clears nothing. It
    /// returns true once both flags are false. In step 6, the first of dice 1 and 3 returns false
    /// and the second returns true, so the tutorial advances only once.
    /// </summary>
    bool CheckDiceAndArrow(int pos) {
        if(pos == 1 || pos == 0) {
            arrowIsBouncing[0] = false;
        } else if(pos == 3) {
            arrowIsBouncing[1] = false;
        }

        if(!arrowIsBouncing[0] && !arrowIsBouncing[1]) {
            return true;
        }
        return false;
    }

    
    /// <summary>
    /// Index 0 uses TutoArrow1 and any other index uses TutoArrow2; callers pass only 0 or 1.
    /// </summary>
    IEnumerator MakeArrowBouncing(GameObject Obj, int pos = 0) {
        GameObject Arrow = TutoArrow1;
        //Deux flèches possibles
        if(pos == 0){
            arrowIsBouncing[0] = true;
        }
        else {
            arrowIsBouncing[1] = true;
            Arrow = TutoArrow2;
        }
 
        // Takes the target's position through the camera into screen space and uses it for the
        // arrow; the arrow's resting point is then lifted 80 units above it.
        Vector3 target = cam.ScreenToWorldPoint(Obj.transform.position);
        Arrow.transform.position = cam.WorldToScreenPoint(target);
        Vector2 myPos = Arrow.GetComponent<RectTransform>().anchoredPosition;
        myPos.y += 80f;
        Arrow.GetComponent<ArrowBounce>().SetPosition(myPos);


        // The arrow fades in to full opacity over 0.3 seconds while ArrowBounce animates it.
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(Arrow, true, 1f, 0.3f));
        Arrow.GetComponent<ArrowBounce>().enabled = true;
        
        // Waits frame by frame until ManageTutorial or CheckDiceAndArrow clears this arrow's flag,
        // then hides the arrow.
        while(arrowIsBouncing[pos]) {                     
            yield return null;
        }
        Arrow.SetActive(false);
        Arrow.GetComponent<ArrowBounce>().enabled = false;
    }

    /// <summary>
    /// Opens the first panel: hides the action controller and shows the tutorial button with
    /// sentence 0 in its place.
    /// </summary>
    IEnumerator ManageStepTuto0() {
        gameManager.firstRoll = true;
        ActionController.SetActive(false);

        Tuto1Button.SetActive(true);
        tuto1Text.text = StaticLangage.tutoSentence[0];        
        DisplayTutoButton(Tuto1ButtonBody, true);

        //Placer le fond du tuto en début de programme seulement
        //car si les dés à 6 faces sont inclus, la position bouge durant le tuto
        float bottom = DiceController.GetComponent<RectTransform>().anchoredPosition.y + DiceController.GetComponent<RectTransform>().sizeDelta.y;
        // The background's lower edge starts at the top of the dice controller, for example
        // anchored y 100 plus height 250 gives 350.
        Tutorial1BG.GetComponent<RectTransform>().offsetMin = new Vector2(0f, bottom);

        Tutorial1Container.SetActive(true);

        yield return new WaitForSeconds(1f);
        // 1 rather than 0, because ManageTutorial has already incremented the step.
        if(StaticData.tutorialStep == 1) {
            StartCoroutine(MakeObjectScaleBouncing(Tuto1ButtonBody));
        }
    }

    /// <summary>
    /// Hides the dice, panel body and blue background, and disables the button for half a second
    /// while its label changes.
    /// </summary>
    IEnumerator ManageStepTuto1() {
        DiceBody.SetActive(false);
        Tutorial1Body.SetActive(false);
        Tutorial1BlueBG.SetActive(false);

        DisplayTutoButton(Tuto1ButtonBody, false);
        yield return new WaitForSeconds(0.5f);
        
        // Changes the label on the button body itself, not the panel's text.
        Tuto1ButtonBody.GetComponentInChildren<Text>().text = StaticLangage.tutoSentence[3];
        DisplayTutoButton(Tuto1ButtonBody, true);

        //Attendre pour être sûr que le changement de couleur de ActionButton soit fini
        yield return new WaitForSeconds(1f);
        if(StaticData.tutorialStep == 2) {
            StartCoroutine(MakeObjectScaleBouncing(Tuto1ButtonBody));

            // Points at the roll button while the tutorial button still bounces.
            StartCoroutine(MakeArrowBouncing(RollButton, 0));
        }
    }

    IEnumerator ManageStepTuto2() {
        PlaySound("play", 1f);

        DisplayTutoButton(Tuto1ButtonBody, false);

        tuto1Text.text = StaticLangage.tutoSentence[1];
        yield return new WaitForSeconds(0.5f);

        // Pops the body open vertically: the y scale goes from 0 to the x scale along
        // MoveWithBounce over 0.2 seconds.
        RectTransform rect = Tutorial1Body.GetComponent<RectTransform>();
        float target = rect.localScale.x;
        rect.localScale= new Vector3(target, 0f, 1f);

        Tutorial1Body.SetActive(true);
        float t = 0f, delay = 0.2f;
        while(t < delay) {
            float scale = target * gameManager.MoveWithBounce.Evaluate(t/delay);
            rect.localScale = new Vector3(target, scale, 1f);

            t += Time.deltaTime;
            yield return null;
        }
        // The loop can stop before t/delay reaches 1, so the final scale is set exactly.
        rect.localScale = new Vector3(target, target, 1f);

        DiceController.SetActive(false);
        
        yield return new WaitForSeconds(0.5f);
        DisplayTutoButton(Tuto1ButtonBody, true);
        
        yield return new WaitForSeconds(0.5f);
        if(StaticData.tutorialStep == 3) {
            StartCoroutine(MakeObjectScaleBouncing(Tuto1ButtonBody));
        }
    }

    IEnumerator ManageStepTuto3() {
        PlaySound("play", 1f);

        DisplayTutoButton(Tuto1ButtonBody, false);
        
        // Saved before the shrink, because the shrink overwrites the scale that the later grow
        // needs.
        float target = Tutorial1Body.GetComponent<RectTransform>().localScale.x;
        // Shrinks the body to zero, then waits before fading the background and text, then grows
        // the body back with sentence 2.
        StartCoroutine(StaticMove.ChangeUIObjectScale(Tutorial1Body, 0f, gameManager.LeaveWithBounce, 0.2f, false));
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(Tutorial1BG, false, 0f, 0.2f));
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto1Text.gameObject, false, 0f, 0.2f));

        yield return new WaitForSeconds(1.5f);
        StartCoroutine(StaticMove.ChangeUIObjectScale(Tutorial1Body, target, gameManager.MoveWithBounce, 0.2f, false));
        tuto1Text.text = StaticLangage.tutoSentence[2];
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto1Text.gameObject, true, 1f, 0.2f));

        DisplayTutoButton(Tuto1ButtonBody, true);
        
        yield return new WaitForSeconds(1f);
        if(StaticData.tutorialStep == 4) {
            StartCoroutine(MakeObjectScaleBouncing(Tuto1ButtonBody));
        }
    }

    /// <summary>
    /// Waits a frame, then sets up a one-player training game in StaticData; no animation is
    /// started here.
    /// </summary>
    IEnumerator ManageStepTuto4() {
        yield return new WaitForEndOfFrame();

        PlaySound("play", 1f);
        StaticData.numberOfPlayers = 1;
        StaticData.playerProfil = new int[1];
        StaticData.gameMode = "training";
    }

    
    /// <summary>
    /// Opens the second panel, popping it horizontally rather than vertically.
    /// </summary>
    IEnumerator ManageStepTuto5() {
        tuto2Text.text = StaticLangage.tutoSentence[4];
        Tutorial2Body.SetActive(false);

        //Placer le fond du tuto en début de programme seulement
        //car si les dés à 6 faces sont inclus, la position bouge durant le tuto
        float bottom = DiceController.GetComponent<RectTransform>().anchoredPosition.y + DiceController.GetComponent<RectTransform>().sizeDelta.y;
        Tutorial2BG.GetComponent<RectTransform>().offsetMin = new Vector2(0f, bottom);

        Tutorial2Container.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        float t = 0f, delay = 0.3f;
        RectTransform rect = Tutorial2Body.GetComponent<RectTransform>();
        float target = rect.localScale.x;
        rect.localScale = new Vector3(0f, target, 1f);

        Tutorial2Body.SetActive(true);
        while(t < delay) {
            float scale = target * gameManager.MoveWithBounce.Evaluate(t/delay);
            rect.localScale = new Vector3(scale, target, 1f);

            t += Time.deltaTime;
            yield return null;
        }
        rect.localScale = new Vector3(target, target, 1f);
        // The roll button becomes usable only after the panel has fully opened.
        RollButton.GetComponent<Button>().enabled = true;

        
        yield return new WaitForSeconds(0.5f);
        if(StaticData.tutorialStep == 6) {
            StartCoroutine(MakeObjectScaleBouncing(RollBody));

            StartCoroutine(MakeArrowBouncing(RollButton, 0));
        }
    }



    /// <summary>
    /// Blocks rolling and cross-fades to sentence 5.
    /// </summary>
    IEnumerator ManageStepTuto6() {
        RollButton.GetComponent<Button>().enabled = false;
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, false, 0f, 0.2f));
        yield return new WaitForSeconds(0.2f);

        tuto2Text.text = StaticLangage.tutoSentence[5];
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, true, 1f, 0.2f));
        

        float t = 0f;
        // Polls every 0.1 seconds for about 1.5 seconds, or until the step moves on from 7.
        while(StaticData.tutorialStep == 7 && t < 1.5f) {
            t += 0.1f;
            yield return new WaitForSeconds(0.1f);
        }

        // If the step moved on before time ran out, the tutorial is advanced once more at once.
        if(t < 1.5f) {
            ManageTutorial();
        }

        if(StaticData.tutorialStep == 7) {
            // Both dice 1 and 3 get an arrow and a bounce; each bounce ends when its die can no
            // longer be rolled.
            StartCoroutine(MakeArrowBouncing(diceManager.diceImage[1].gameObject, 0));
            StartCoroutine(MakeArrowBouncing(diceManager.diceImage[3].gameObject, 1));

            StartCoroutine(MakeDieScaleBouncing(1));
            StartCoroutine(MakeDieScaleBouncing(3));
        }       
    }

    /// <summary>
    /// Re-enables rolling with sentence 6 and draws attention to the roll button.
    /// </summary>
    IEnumerator ManageStepTuto7() {
        RollButton.GetComponent<Button>().enabled = true;
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, false, 0f, 0.2f));
        yield return new WaitForSeconds(0.2f);
        
        tuto2Text.text = StaticLangage.tutoSentence[6];
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, true, 1f, 0.2f));

        yield return new WaitForSeconds(0.5f);
        if(StaticData.tutorialStep == 8) {
            StartCoroutine(MakeObjectScaleBouncing(RollBody));
        }
    }

    /// <summary>
    /// Blocks rolling and highlights die 0 alone. ManageTutorial has cleared arrow 1, so using die
    /// 0 is enough to advance.
    /// </summary>
    IEnumerator ManageStepTuto8() {
        RollButton.GetComponent<Button>().enabled = false;
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, false, 0f, 0.2f));
        yield return new WaitForSeconds(0.2f);
        
        tuto2Text.text = StaticLangage.tutoSentence[7];
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, true, 1f, 0.2f));

        yield return new WaitForSeconds(1f);
        if(StaticData.tutorialStep == 9) {
            StartCoroutine(MakeDieScaleBouncing(0));
            StartCoroutine(MakeArrowBouncing(diceManager.diceImage[0].gameObject, 0));  
        }
    }

    /// <summary>
    /// Re-enables rolling with sentence 8 and bounces the roll button again.
    /// </summary>
    IEnumerator ManageStepTuto9() {
        RollButton.GetComponent<Button>().enabled = true;
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, false, 0f, 0.2f));
        yield return new WaitForSeconds(0.2f);
        
        tuto2Text.text = StaticLangage.tutoSentence[8];
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, true, 1f, 0.2f));

        yield return new WaitForSeconds(0.5f);
        if(StaticData.tutorialStep == 10) {
            StartCoroutine(MakeObjectScaleBouncing(RollBody));
        }
    }
    
    IEnumerator ManageStepTuto10() {
        RollButton.GetComponent<Button>().enabled = false;

        // Narrows the dim background: its left edge moves 200 units in and its top drops below the
        // top menu.
        RectTransform rect = Tutorial2BG.GetComponent<RectTransform>();
        rect.offsetMin = new Vector2(200f, rect.offsetMin.y);
        float top = gameManager.TopMenuContainer.GetComponent<RectTransform>().sizeDelta.y;
        rect.offsetMax = new Vector2(rect.offsetMax.x, -top);

        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, false, 0f, 0.2f));
        yield return new WaitForSeconds(0.2f);
        
        tuto2Text.text = StaticLangage.tutoSentence[9];
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, true, 1f, 0.2f));

        yield return new WaitForSeconds(1f);
        if(StaticData.tutorialStep == 11) {
            StartCoroutine(MakeObjectScaleBouncing(ArrowTarget));
            StartCoroutine(MakeArrowBouncing(ArrowTarget, 0));
        }
    }

    /// <summary>
    /// Leaves the text unchanged and only draws attention to the play button after half a second.
    /// </summary>
    IEnumerator ManageStepTuto11() {
        yield return new WaitForSeconds(0.5f);
        
        if(StaticData.tutorialStep == 12) {
            StartCoroutine(MakeObjectScaleBouncing(PlayBody));
            StartCoroutine(MakeArrowBouncing(PlayButton, 0));
        }
    }
    
    IEnumerator ManageStepTuto12() {
        // Resets the background to fill its anchors again.
        Tutorial2BG.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        Tutorial2BG.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        yield return new WaitForSeconds(0.3f);
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, false, 0f, 0.2f));
        yield return new WaitForSeconds(0.2f);

        Vector2 originSize = Tutorial2Body.GetComponent<RectTransform>().sizeDelta;
        // Grows to width 420 and 1.5 times the height along IncreaseRegular over 0.7 seconds;
        // 300×200 becomes 420×300, with a path of (120, 100).
        Vector2 targetSize = new Vector2(420f, originSize.y * 1.5f);
        Vector2 path = targetSize - originSize;

        float t = 0f, delay = 0.7f;
        while(t < delay) {
            Vector2 temp = originSize + path * gameManager.IncreaseRegular.Evaluate(t/delay);
            Tutorial2Body.GetComponent<RectTransform>().sizeDelta = temp;

            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        
        // Sets the exact size, since the loop may stop short of the curve's end.
        Tutorial2Body.GetComponent<RectTransform>().sizeDelta = targetSize;
        //Redéfinir la taille du panel de text
        tuto2Text.gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(20f, 0f);
        tuto2Text.gameObject.GetComponent<RectTransform>().offsetMax = new Vector2(-20f, 0f);
        //Redéfinir la taille de la police du text
        tuto2Text.fontSize = 26;

        tuto2Text.text = StaticLangage.tutoSentence[10];
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, true, 1f, 0.2f));    

        // Shows the second tutorial button in place of the action controller, which is hidden.
        Tuto2Button.SetActive(true);
        DisplayTutoButton(Tuto2ButtonBody, true);
        ActionController.SetActive(false);
        
        yield return new WaitForSeconds(0.5f);
        if(StaticData.tutorialStep == 13) {
            StartCoroutine(MakeArrowBouncing(Tuto2ButtonBody, 0));
            StartCoroutine(MakeObjectScaleBouncing(Tuto2ButtonBody));
        }
    }

    /// <summary>
    /// Cross-fades to sentence 11, with the button disabled for the 0.4 seconds of the swap.
    /// </summary>
    IEnumerator ManageStepTuto13() {
        PlaySound("play", 1f);

        DisplayTutoButton(Tuto2ButtonBody, false);
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, false, 0f, 0.2f));
        yield return new WaitForSeconds(0.2f);

        tuto2Text.text = StaticLangage.tutoSentence[11];
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, true, 1f, 0.2f));

        yield return new WaitForSeconds(0.2f);
        DisplayTutoButton(Tuto2ButtonBody, true);
        
        yield return new WaitForSeconds(0.5f);
        if(StaticData.tutorialStep == 14) {
            StartCoroutine(MakeObjectScaleBouncing(Tuto2ButtonBody));
        }
    }

    /// <summary>
    /// Raises the text's lower edge by 45 units to leave room for the panel's second child (index
    /// 1). Each child of that object pops from zero to scale 1 over 0.5 seconds. No bounce is
    /// started here.
    /// </summary>
    IEnumerator ManageStepTuto14() {
        PlaySound("play", 1f);

        DisplayTutoButton(Tuto2ButtonBody, false);
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, false, 0f, 0.2f));
        yield return new WaitForSeconds(0.2f);

        tuto2Text.gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(20f, 45f);
        tuto2Text.text = StaticLangage.tutoSentence[12];
        StartCoroutine(StaticMove.ChangeUITextOpacity(tuto2Text.gameObject, true, 1f, 0.2f));
        
        yield return new WaitForSeconds(0.2f);
        GameObject button = Tutorial2Body.transform.GetChild(1).gameObject;
        button.SetActive(true);
        foreach(Transform child in button.transform) {
            child.localScale = Vector3.zero;
            StartCoroutine(StaticMove.ChangeUIObjectScale(child.gameObject, 1f, gameManager.MoveWithBounce, 0.5f, false));
        }
    }

    /// <summary>
    /// Collapses the panel horizontally: for a curve value of 0.5 and an origin of 1, the x scale
    /// is 0.5.
    /// </summary>
    IEnumerator ManageStepTuto15() {
        PlaySound("play", 1f);

        float t = 0f, delay = 0.3f;
        RectTransform rect = Tutorial2Body.GetComponent<RectTransform>();
        float origin = rect.localScale.x;
        while(t < delay) {
            float scale = origin - origin * gameManager.LeaveWithBounce.Evaluate(t/delay);
            rect.localScale = new Vector3(scale, origin, 1f);

            t += Time.deltaTime;
            yield return null;
        }
        // Zeroed so that the panel is fully gone even if the loop stopped before the curve's end.
        rect.localScale = Vector3.zero;
        Tutorial2Body.SetActive(false);
        StartCoroutine(StaticMove.ChangeUIObjectOpacity(Tutorial2BG, false, 0f, 0.3f));
        
        // Waits for the 0.3-second background fade before closing the container.
        yield return new WaitForSeconds(0.3f);
        if(showRules) {
            screenManager.OpenRulesScreen();
        }
        Tutorial2Container.SetActive(false);
        
        // Called a second time, now with tutorialStep already past 15.
        gameManager.ApplyModificationsDuringTutorial();
    }

    /// <summary>
    /// Returns silently when no SoundManager instance exists.
    /// </summary>
    public void PlaySound(string sound, float volume = 1f) {
        if(SoundManager.instance == null) {
            return;
        }
        SoundManager.instance.PlaySound(sound, volume);
    }
}
