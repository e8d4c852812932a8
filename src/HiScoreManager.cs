/*
 * Places a marker beside the track at the distance of the career best, one frame after enabling.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;



public class HiScoreManager : MonoBehaviour
{
	public GameObject HiScoreGo;
	public Text hiscoreText;
	void OnEnable()
	{
		StartCoroutine(SetPostion());
	}

	IEnumerator SetPostion()
	{
		yield return null;
		if (SaveManager.Instance.state.careerHighScore <= 0 || SaveManager.Instance.state.tutorialScreen == false) {
			HiScoreGo.SetActive (false);
		} else {
			HiScoreGo.SetActive (true);
			// Uses integer maths: a best of 250 gives 25*20 + 10 + 2*60 = 630.
			HiScoreGo.transform.localPosition = new Vector3 (-2.5f, 0.55f, (SaveManager.Instance.state.careerHighScore / 10 * 20) + 10 + ((SaveManager.Instance.state.careerHighScore) / 100) * 60);
			hiscoreText.text = SaveManager.Instance.state.careerHighScore.ToString();
		}
	}
}
