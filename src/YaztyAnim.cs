/*
 * Plays a one-shot sprite animation on a child Image. Each frame it swaps the sprite and moves and
 * resizes the Image's RectTransform from a flat table that holds four numbers per frame. Awake
 * caches the Image and RectTransform, hides the image and works out the play length from the
 * sprite count at a fixed frame rate. StartAnim launches the coroutine and returns that length so
 * a caller can wait for it. A flag blocks overlapping runs, and the image is visible only while
 * the coroutine runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class YaztyAnim : MonoBehaviour {
    public Sprite[] sprites;
    Image img;
    RectTransform rect;
    bool isAnimating = false;
    int totalFrame;
    int frame;
    int valueIndex;
    float ratio;
    float _T;
    private float _X = 400f;
    int framePerSecond = 25;
    /// <summary>
    /// Read four entries per frame, in order: anchored x, y (negated when applied), width and
    /// height, each multiplied by ratio. The table needs at least 4 × sprites.Length entries, or
    /// the lookup for late frames runs past its end.
    /// </summary>
    float[] values = {389f, 4f, 21f, 41f, 395f, 1f, 15f, 42f, 382f, 0f, 28f, 57f, 377f, 0f, 33f, 53f, 357f, 0f, 53f, 59f, 337f, 4f, 73f, 71f, 339f, 23f, 62f, 58f, 322f, 36f, 68f, 59f, 289f, 38f, 93f, 88f, 272f, 64f, 100f, 93f, 254f, 92f, 91f, 100f, 226f, 117f, 110f, 104f, 209f, 170f, 104f, 99f, 206f, 161f, 88f, 92f, 179f, 146f, 118f, 97f, 162f, 120f, 129f, 135f, 0f, 84f, 289f, 188f, 0f, 64f, 410f, 212f, 0f, 44f, 410f, 269f, 0f, 1f, 410f, 344f, 0f, 0f, 410f, 406f, 0f, 62f, 410f, 198f, 0f, 69f, 410f, 210f, 10f, 79f, 400f, 214f, 29f, 105f, 381f, 211f, 56f, 121f, 350f, 190f, 76f, 100f, 328f, 194f, 73f, 29f, 337f, 270f, 78f, 0f, 332f, 295f, 68f, 144f, 287f, 119f, 53f, 128f, 297f, 135f, 46f, 87f, 304f, 176f, 59f, 50f, 291f, 200f, 0f, 4f, 350f, 248f, 0f, 0f, 350f, 258f, 60f, 171f, 290f, 105f, 49f, 165f, 301f, 122f, 44f, 172f, 304f, 98f, 45f, 161f, 305f, 111f, 44f, 162f, 307f, 90f, 41f, 170f, 327f, 83f, 42f, 171f, 306f, 102f, 40f, 170f, 300f, 106f, 39f, 167f, 311f, 116f, 25f, 169f, 337f, 95f, 37f, 170f, 327f, 94f, 35f, 164f, 321f, 109f, 34f, 167f, 304f, 83f, 34f, 167f, 314f, 80f, 32f, 163f, 318f, 86f, 31f, 165f, 340f, 84f, 29f, 165f, 353f, 82f, 28f, 166f, 355f, 81f, 26f, 165f, 358f, 83f, 24f, 163f, 363f, 89f, 23f, 164f, 365f, 83f, 21f, 164f, 369f, 83f, 18f, 161f, 374f, 87f, 18f, 161f, 376f, 88f, 15f, 161f, 380f, 87f, 14f, 160f, 383f, 88f, 13f, 161f, 385f, 90f, 11f, 160f, 389f, 89f, 10f, 160f, 391f, 92f, 8f, 158f, 395f, 91f, 6f, 158f, 398f, 91f, 6f, 159f, 399f, 90f, 5f, 157f, 402f, 92f, 2f, 156f, 406f, 103f, 2f, 156f, 407f, 94f, 0f, 156f, 409f, 95f, 1f, 157f, 409f, 98f, 2f, 154f, 407f, 97f, 0f, 152f, 410f, 104f, 0f, 141f, 410f, 119f, 0f, 139f, 410f, 128f, 0f, 130f, 410f, 146f, 0f, 121f, 410f, 164f, 0f, 112f, 410f, 187f, 0f, 102f, 410f, 191f, 0f, 96f, 410f, 201f, 0f, 95f, 410f, 203f, 0f, 87f, 410f, 223f, 0f, 90f, 410f, 219f, 0f, 140f, 410f, 168f, 296f, 119f, 114f, 174f, 317f, 88f, 93f, 217f, 359f, 78f, 51f, 229f};
	void Awake () {
        img = GetComponentInChildren<Image>();
        rect = img.GetComponent<RectTransform>();
        img.enabled = false;
        totalFrame = sprites.Length;
        // Every table entry is scaled by _X / 410. With _X at 400 that is about 0.976, so an entry
        // of 410 is applied as 400.
        ratio = _X / 410f;

        // Length in seconds, computed as a float division. For example, 50 sprites at 25 fps gives
        // 2 s.
        _T = totalFrame / (float)framePerSecond;
    }

    public float StartAnim () {
        // A second call during a run returns 0 instead of the duration, so a caller waiting on the
        // result doesn't wait for a run that never starts.
        if(isAnimating) {
            return 0f;
        }
        isAnimating = true;
        StartCoroutine(AnimCoroutine());
        return _T;
    }
    IEnumerator AnimCoroutine () {
        img.enabled = true;
        float t = 0;
        while(t < _T) {
            // The frame is picked from the elapsed fraction of _T, so a slow frame rate skips
            // sprites instead of stretching the animation. For example, t = 1 with _T = 2 and 50
            // sprites gives frame 25. Rounding can reach totalFrame just before the end, hence the
            // clamp.
            frame = Mathf.RoundToInt((t / _T) * totalFrame);
            if(frame >= totalFrame) {
                frame = totalFrame - 1;
            }

            valueIndex = frame * 4;
            img.sprite = sprites[frame];
            rect.anchoredPosition = new Vector2(values[valueIndex] * ratio, -values[valueIndex + 1] * ratio);
            rect.sizeDelta = new Vector2(values[valueIndex + 2] * ratio, values[valueIndex + 3] * ratio);

            // Time advances only after drawing, so the first rendered frame is always frame 0.
            t += Time.deltaTime;
            yield return null;
        }
        img.enabled = false;
        isAnimating = false;
    }
}
