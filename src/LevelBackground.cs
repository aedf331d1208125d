/*
 * Briefly flashes a set of background materials. Start resets each material to mid-grey.
 * PlayFlashEffect runs a 0.2 s fade to white and a 0.2 s fade back, then restores the start
 * colours. flashPlaying ignores requests while a flash is running, and the first Awake sets the
 * static instance.
 */
using System.Collections;
using UnityEngine;

public class LevelBackground : MonoBehaviour
{
	public static LevelBackground instance;
	public Material[] flashEffects;
	private Color[] startColor;
	private bool flashPlaying;
	private void Awake()
	{
		if (!instance)
		{
			instance = this;
		}
	}
	private void Start()
	{
		flashPlaying = false;
		startColor = new Color[flashEffects.Length];
		for (int i = 0; i < flashEffects.Length; i++)
		{
			// The start colour is a fixed mid-grey, whatever colour the material had before.
			startColor[i] = new Color(0.502f, 0.502f, 0.502f);
			flashEffects[i].color = startColor[i];
		}
	}
	public void PlayFlashEffect()
	{
		if (!flashPlaying)
		{
			StartCoroutine(DoPlayFlashEffect());
		}
	}
	public IEnumerator DoPlayFlashEffect()
	{
		flashPlaying = true;
		var colorBeforeFlash = new Color[flashEffects.Length];
		for (int i = 0; i < flashEffects.Length; i++)
		{
			colorBeforeFlash[i] = flashEffects[i].color;
		}
		float maxMs = 0.2f;
		// The blend factor is ms/maxMs and advances by the frame time. The loop ends once ms
		// passes 0.2, so the last frame drawn may stop short of pure white.
		for (float ms = 0f; ms <= maxMs; ms += Time.deltaTime)
		{
			for (int i = 0; i < flashEffects.Length; i++)
			{
				flashEffects[i].color = Color.Lerp(colorBeforeFlash[i], Color.white, ms / maxMs);
			}
			yield return 0;
		}
		for (float ms = 0f; ms <= maxMs; ms += Time.deltaTime)
		{
			for (int i = 0; i < flashEffects.Length; i++)
			{
				flashEffects[i].color = Color.Lerp(Color.white, colorBeforeFlash[i], ms / maxMs);
			}
			yield return 0;
		}
		// Ends on the fixed start colours rather than the captured ones.
		for (int i = 0; i < flashEffects.Length; i++)
		{
			flashEffects[i].color = startColor[i];
		}
		flashPlaying = false;
	}
}
