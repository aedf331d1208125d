/*
 * Aiming marker that is shown or hidden by setting its sprite's alpha to 1 or 0 at once, starting
 * hidden in Awake. isFadingIn records whether it was last shown, which ProjectileManager reads to
 * avoid redundant calls.
 */
using UnityEngine;

public class Reticle : MonoBehaviour 
{
	public GameObject spriteGameObject;
	public SpriteRenderer spriteRenderer;
	
	private Transform thisTransform;

	private bool isFadingIn;

	void Awake()
	{
		thisTransform = transform;
		isFadingIn = false;
		
		Color temp = spriteRenderer.color;
		temp.a = 0.0f;
		spriteRenderer.color = temp;
	}
	
	public void SetPos(Vector3 pos)
	{
		// Only x and y follow the input; the reticle keeps its own z depth.
		pos.z = thisTransform.position.z;
		thisTransform.position = pos;
	}
	
	public void FadeIn()
	{
		isFadingIn = true;
		Color temp = spriteRenderer.color;
		temp.a = 1.0f;
		spriteRenderer.color = temp;
	}
	
	public void FadeOut()
	{
		isFadingIn = false;
		Color temp = spriteRenderer.color;
		temp.a = 0.0f;
		spriteRenderer.color = temp;
	}

	public void FadeOutFast()
	{
		isFadingIn = false;
		Color temp = spriteRenderer.color;
		temp.a = 0.0f;
		spriteRenderer.color = temp;
	}

	public bool IsFadingIn()
	{
		return isFadingIn;
	}
}
