/*
 * Scales a points popup up from nothing over half a second, then after two seconds shrinks it over
 * one second and destroys it through the completion callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointsDisplay : MonoBehaviour
{
	void Awake()
	{
        gameObject.transform.localScale = Vector3.zero;
	}
	
	void Start()
	{
        iTween.ScaleTo(this.gameObject, Vector3.one, 0.5f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 1.0f, "delay", 2.0f, "oncomplete","DestroyPoints"));

	}

	public void DestroyPoints()
	{
		Destroy (gameObject);
	}
}
