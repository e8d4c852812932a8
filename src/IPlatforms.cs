/*
 * Hides its object once the game screen is inactive, or when DeactivateGo is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class IPlatforms : MonoBehaviour {

	

	void Update ()
	{
		if (!UIManager.instance.game.activeInHierarchy) {
			gameObject.SetActive (false);	
		}
	}

	public void DeactivateGo ()
	{
		gameObject.SetActive (false);
	}
}
