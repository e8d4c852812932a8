/*
 * Resets its image to black each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpLines : MonoBehaviour {

	public Image img;
	void OnEnable ()
	{
		img = GetComponent <Image>();
		img.color = Color.black;
	}
}
