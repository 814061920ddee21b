/*
 * Provides coroutines that fade, move and scale UI elements and scene objects; they are meant to
 * run as coroutines. The fades reset alpha to 0 and activate the object when appearing. They then
 * lerp the component's alpha toward a target, snap to it, and deactivate the object when
 * disappearing. The move and scale variants sample an AnimationCurve by elapsed time over the
 * duration s and snap to the final value afterwards. Each step yields until the end of the frame,
 * and nothing stops two coroutines from driving the same target at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StaticMove : MonoBehaviour
{

    /// <summary>
    /// a is the target alpha and s the duration value. The target must carry an Image component.
    /// </summary>
    public static IEnumerator ChangeUIObjectOpacity(GameObject target, bool appear, float a, float s)
    {
        Image img = target.GetComponent<Image>();
        Color c = img.color;
        float t = 0;

        if (appear)
        {
            c.a = 0;
            img.color = c;
            target.SetActive(true);
        }

        // Each frame adds deltaTime / s, but the loop runs until t reaches s, so it lasts about s
        // × s seconds: s = 0.5 gives roughly 0.25 s and s = 2 roughly 4 s. With s = 0 the loop is
        // skipped.
        while (t < s)
        {
            t += Time.deltaTime / s;
            // Lerping from the current alpha with a growing t eases out. Mathf.Lerp clamps t to 1,
            // so once t passes 1 the alpha equals a.
            c.a = Mathf.Lerp(c.a, a, t);
            img.color = c;
            yield return new WaitForEndOfFrame();
        }

        // Snaps to the exact target, since the loop can end short of it or not run at all.
        c.a = a;
        img.color = c;

        // A disappearing object is hidden only after its fade. An appearing one was activated
        // before the first frame at alpha 0, so it never flashes at full opacity.
        if (!appear)
        {
            target.SetActive(false);
        }

    }

    /// <summary>
    /// Same timing as the Image fade, but it drives a CanvasGroup's alpha, so the element and all
    /// its children fade together.
    /// </summary>
    public static IEnumerator ChangeUIAlphaOpacity(GameObject target, bool appear, float a, float s)
    {
        CanvasGroup canv = target.GetComponent<CanvasGroup>();
        float c = canv.alpha;
        float t = 0;

        if (appear)
        {
            c = 0;
            canv.alpha = c;
            target.SetActive(true);
        }

        while (t < s)
        {
            t += Time.deltaTime / s;
            c = Mathf.Lerp(c, a, t);
            canv.alpha = c;
            yield return new WaitForEndOfFrame();
        }

        c = a;
        canv.alpha = c;

        if (!appear)
        {
            target.SetActive(false);
        }

    }

    /// <summary>
    /// Same fade applied to a Text component's color.
    /// </summary>
    public static IEnumerator ChangeUITextOpacity(GameObject target, bool appear, float a, float s)
    {
        Text text = target.GetComponent<Text>();
        Color c = text.color;
        float t = 0;

        if (appear)
        {
            c.a = 0;
            text.color = c;
            target.SetActive(true);
        }

        while (t < s)
        {
            t += Time.deltaTime / s;
            c.a = Mathf.Lerp(c.a, a, t);
            text.color = c;
            yield return new WaitForEndOfFrame();
        }

        c.a = a;
        text.color = c;

        if (!appear)
        {
            target.SetActive(false);
        }

    }

    /// <summary>
    /// Moves the anchoredPosition along the path from the start, scaled by the curve value. E.g.
    /// start (0,0), target (100,0) and a curve value of 0.5 give (50,0). Curve values outside 0–1
    /// overshoot or undershoot.
    /// </summary>
    public static IEnumerator MoveUIObjectFromAToB(GameObject target, Vector2 targetPos, AnimationCurve ac, float s)
    {

        RectTransform rect = target.GetComponent<RectTransform>();

        Vector2 initPos = rect.anchoredPosition;
        Vector2 pos = initPos;
        Vector2 path = targetPos - initPos;
        float t = 0;

        // Here t counts real seconds and the loop runs while t ≤ s, so the curve is sampled over 0
        // to 1. The snap afterwards lands exactly on the target even if the last sample fell
        // short.
        while (t <= s)
        {
            pos = initPos + path * ac.Evaluate(t / s);
            rect.anchoredPosition = pos;
            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        rect.anchoredPosition = targetPos;

    }

    /// <summary>
    /// Separate curves for x and y let the object travel on a curved path while still starting and
    /// ending at the same points.
    /// </summary>
    public static IEnumerator MoveUIObjectFromAToBWithTwoCurves(GameObject target, Vector2 targetPos, AnimationCurve acX, AnimationCurve acY, float s)
    {

        RectTransform rect = target.GetComponent<RectTransform>();

        Vector2 initPos = rect.anchoredPosition;
        Vector2 pos = initPos;
        Vector2 path = targetPos - initPos;
        float t = 0;

        while (t <= s)
        {
            pos.x = initPos.x + path.x * acX.Evaluate(t / s);
            pos.y = initPos.y + path.y * acY.Evaluate(t / s);
            rect.anchoredPosition = pos;
            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        rect.anchoredPosition = targetPos;

    }

    /// <summary>
    /// Only the x scale is read as the start value, and a uniform scale is written on every axis.
    /// With deactivate set, the object is hidden after reaching the final scale.
    /// </summary>
    public static IEnumerator ChangeUIObjectScale(GameObject target, float target_scale, AnimationCurve ac, float s, bool deactivate = false)
    {

        RectTransform rect = target.GetComponent<RectTransform>();

        float initScale = rect.localScale.x;
        float scale = initScale;
        float path = target_scale - initScale;

        float t = 0;

        while (t <= s)
        {
            scale = initScale + path * ac.Evaluate(t / s);
            rect.localScale = new Vector3(scale, scale, scale);
            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        rect.localScale = new Vector3(target_scale, target_scale, target_scale);

        if (deactivate)
        {
            target.SetActive(false);
        }

    }

    /// <summary>
    /// Moves the Transform's world position rather than a RectTransform anchor, with the same curve
    /// timing.
    /// </summary>
    public static IEnumerator MoveObjectFromAToB(GameObject target, Vector3 targetPos, AnimationCurve ac, float s)
    {

        Vector3 initPos = target.transform.position;
        Vector3 pos = initPos;
        Vector3 path = targetPos - initPos;
        float t = 0;

        while (t <= s)
        {
            pos = initPos + path * ac.Evaluate(t / s);
            target.transform.position = pos;
            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        target.transform.position = targetPos;

    }

    /// <summary>
    /// localScale is given a Vector2, which Unity converts to a Vector3 with z set to 0.
    /// </summary>
    public static IEnumerator ChangeObjectScale(GameObject target, float target_scale, AnimationCurve ac, float s)
    {

        float initScale = target.transform.localScale.x;
        float scale = initScale;
        float path = target_scale - initScale;

        float t = 0;

        while (t <= s)
        {
            scale = initScale + path * ac.Evaluate(t / s);
            target.transform.localScale = new Vector2(scale, scale);
            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        target.transform.localScale = new Vector2(target_scale, target_scale);

    }

    /// <summary>
    /// Same fade applied to a SpriteRenderer's color, with the same timing as the UI fades.
    /// </summary>
    public static IEnumerator ChangeObjectOpacity(GameObject target, bool appear, float a, float s)
    {
        SpriteRenderer sprite = target.GetComponent<SpriteRenderer>();
        Color c = sprite.color;
        float t = 0;

        if (appear)
        {
            c.a = 0;
            sprite.color = c;
            target.SetActive(true);
        }

        while (t < s)
        {
            t += Time.deltaTime / s;
            c.a = Mathf.Lerp(c.a, a, t);
            sprite.color = c;
            yield return new WaitForEndOfFrame();
        }

        c.a = a;
        sprite.color = c;

        if (!appear)
        {
            target.SetActive(false);
        }

    }



}
