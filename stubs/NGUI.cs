// Stand-in for NGUI, which can't be had here: a small replacement written from the calls that src/ makes.
// The widgets keep their values; TweenScale tweens transform.localScale frame by frame.
using System;
using AnimationOrTween;
using UnityEngine;

public class UIProgressBar : MonoBehaviour {
	float mValue = 1f;
	float mAlpha = 1f;

	public float value { get { return mValue; } set { mValue = Math.Clamp(value, 0f, 1f); } }
	public float alpha { get { return mAlpha; } set { mAlpha = Math.Clamp(value, 0f, 1f); } }
}

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	public Color color = Color.white;
}

/// <summary>
/// Runs while enabled: moves tweenFactor by the direction over duration seconds, and stops at its end.
/// </summary>
public class TweenScale : MonoBehaviour {
	public Vector3 from;
	public Vector3 to = new Vector3(1f, 1f, 1f);
	public float duration = 1f;
	public float tweenFactor;
	public Direction direction = Direction.Forward;

	public void Play() { Play(Direction.Forward); }
	public void PlayReverse() { Play(Direction.Reverse); }

	void Play(Direction playDirection) {
		direction = playDirection;
		enabled = true;
	}

	void Update() {
		tweenFactor = Math.Clamp(tweenFactor + (int)direction * Time.deltaTime / duration, 0f, 1f);
		transform.localScale = new Vector3(from.x + (to.x - from.x) * tweenFactor,
			from.y + (to.y - from.y) * tweenFactor, from.z + (to.z - from.z) * tweenFactor);
		if (tweenFactor == (direction == Direction.Forward ? 1f : 0f)) enabled = false;
	}
}
