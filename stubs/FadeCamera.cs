// Stand-in for the outside FadeCamera (a rule-image transition drawn by a camera): it takes the texture and the
// rule mask and draws nothing; it runs the fade's timing, so that fading, the end-of-fade action and EndFade
// behave as the background code expects.
using System;
using UnityEngine;

public class FadeCamera : SingletonMonoBehaviour<FadeCamera>
{
	float time;
	float range;
	Action onDone;

	public bool fading { get { return range > 0; } }

	public void UpdateTexture(Texture texture)
	{
	}

	public void UpdateMaskTexture(Texture texture)
	{
	}

	public void ResetMask()
	{
	}

	public void FadeOut(float time, Action action)
	{
		this.time = 0;
		range = Math.Max(time, 0.0001f);
		onDone = action;
	}

	public void FadeIn(float time, Action action = null)
	{
		FadeOut(time, action);
	}

	// 走っているフェードをすぐに終える
	public void EndFade()
	{
		if (!fading) return;
		range = 0;
		Action action = onDone;
		onDone = null;
		if (action != null) action();
	}

	// 覆いは描かないので戻すものはない: 走っているフェードはそのまま
	public void ResetPanel()
	{
	}

	void Update()
	{
		if (!fading) return;
		time += Time.deltaTime;
		if (time >= range) EndFade();
	}
}
