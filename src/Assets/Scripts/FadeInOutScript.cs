/*
 * Covers the whole screen with one color whose alpha moves linearly from a start value to an end
 * value after a delay, then calls an optional callback once. StartAlphaFade creates or reuses one
 * shared component and resets its fields, Update advances the alpha each frame, and OnGUI paints
 * it.
 */
using UnityEngine;
using System;

//画面全体を一色で覆い、フェードイン(色→透明)・フェードアウト(透明→色)する
public class FadeInOutScript : MonoBehaviour {
	static FadeInOutScript instanse;

	Texture2D tex;
	Color color;
	float alpha = 0;
	float from = 0;
	float to = 0;
	float duration = 0;
	float delay = 0;
	float timer = 0;
	Action onFinish;

	public static void StartAlphaFade(Color color, bool isFadeIn, float fadeDuration, float fadeDelay){
		StartAlphaFade(color, isFadeIn, fadeDuration, fadeDelay, null);
	}

	public static void StartAlphaFade(Color color, bool isFadeIn, float fadeDuration, float fadeDelay, Action onFinish){
		//覆いはそのシーンの物: シーンが変わると消える
		if(instanse == null || GameObject.Find("FadeInOut") == null){
			instanse = new GameObject("FadeInOut").AddComponent<FadeInOutScript>();
		}
		//新しいフェードが前のフェードに代わる
		instanse.color = color;
		// Fading out continues from the current alpha, so a fade-in interrupted at 0.4 resumes
		// from 0.4; a fade-in always restarts at 1.
		instanse.from = isFadeIn ? 1 : instanse.alpha;
		instanse.to = isFadeIn ? 0 : 1;
		instanse.alpha = instanse.from;
		instanse.duration = fadeDuration;
		instanse.delay = fadeDelay;
		instanse.timer = 0;
		instanse.onFinish = onFinish;
	}

	void Update(){
		if(onFinish == null && alpha == to){
			return;
		}
		timer += Time.deltaTime;
		if(timer < delay){
			return;
		}
		float t = duration > 0 ? (timer - delay) / duration : 1;
		alpha = from + (to - from) * Clamp01(t);
		if(t >= 1){
			alpha = to;
			Action act = onFinish;
			// The callback is cleared before it is called, so a callback that starts a new fade
			// keeps that fade's new onFinish.
			onFinish = null;
			if(act != null){
				act();
			}
		}
	}

	static float Clamp01(float t){
		return t < 0 ? 0 : (t > 1 ? 1 : t);
	}

	void OnGUI(){
		GUI.depth = -100;
		if(alpha <= 0){
			return;
		}
		if(tex == null){
			tex = new Texture2D(1, 1);
		}
		tex.SetPixel(0, 0, new Color(color.r, color.g, color.b, alpha));
		tex.Apply();
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tex);
	}
}
