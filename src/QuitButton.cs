/*
 * Quits the application 0.2 seconds after QuitApp is called; the quit flag makes repeat calls
 * during that delay do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuitButton : MonoBehaviour 
{
	private bool quit;

	public void QuitApp () 
	{
		StartCoroutine (Quit ());
	}

	IEnumerator Quit()
	{
		if(!quit)
		{
			quit = true;
			yield return new WaitForSeconds(0.2f);
			Application.Quit ();
		}
	}
}
