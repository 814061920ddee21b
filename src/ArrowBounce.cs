using UnityEngine;

/// <summary>
/// Keeps the tutorial arrow bouncing up and down over the position it was given, while enabled.
/// </summary>
public class ArrowBounce : MonoBehaviour {

	public float height = 15f;
	public float speed = 6f;

	private Vector2 origin;
	private float t;

	public void SetPosition(Vector2 position) {
		origin = position;
		t = 0;
		GetComponent<RectTransform>().anchoredPosition = origin;
	}

	void Update() {
		t += Time.deltaTime;
		// Bounces above the origin only, so the arrow never covers its target.
		GetComponent<RectTransform>().anchoredPosition = origin + new Vector2(0, height * Mathf.Abs(Mathf.Sin(t * speed)));
	}
}
