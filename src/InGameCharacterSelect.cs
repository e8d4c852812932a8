/*
 * Shows only the saved character's model and sets its texture on the shared material as both the
 * main texture and the emission map.
 */
using UnityEngine;
using UnityEngine.UI;



public class InGameCharacterSelect : MonoBehaviour
{
	public GameObject[] characters;
	public Material charMaterial;
	public Texture[] charSprites;

	int index;

	void OnEnable()
	{
		for (int i = 0; i < characters.Length; i++)
			characters [i].SetActive (false);

		// The saved index must be valid for both characters and charSprites.
		index = SaveManager.Instance.state.characterSelected;
		characters [index].SetActive (true);
		charMaterial.mainTexture = charSprites [index];

		charMaterial.SetTexture ("_EmissionMap", charSprites [index]);

	}
}
