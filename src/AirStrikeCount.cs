/*
 * Shows the current air strike count whenever the label is enabled.
 */
using UnityEngine;

public class AirStrikeCount : MonoBehaviour 
{
	void OnEnable ()
	{
		UnityEngine.UI.Text text = gameObject.GetComponent<UnityEngine.UI.Text>();
		
		text.text = "" + StoreController.AirStrikeCount();
	}
}
