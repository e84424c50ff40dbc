// Stand-in for the NGUI user-interface kit, not NGUI: the sprite and the scale tween that the game's
// scripts call.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class TweenScale : MonoBehaviour
{
	public Vector3 from = new Vector3(1, 1, 1);
	public Vector3 to = new Vector3(1, 1, 1);
	public float duration = 1f;
	float played = -1f;

	public void PlayForward() { played = 0f; }

	void Update()
	{
		if (played < 0f)
			return;
		played += Time.deltaTime;
		transform.localScale = Vector3.Lerp(from, to, played / duration);
		if (played >= duration)
			played = -1f;
	}
}
