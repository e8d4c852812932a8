/*
 * Shows the player level, coin count and career high score from SaveManager's state. Awake
 * publishes the instance that SaveManager.UpdateState refreshes, and Start fills the texts once
 * after a 0.25-second delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class SetProfileValues : MonoBehaviour
{
    public static SetProfileValues instance;

    public Text levelText;
    public Text coinsText;
    public Text careerHighScoreText;

    void Awake()
    {
        instance = this;
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.25f);

        SetValues();
    }

    public void SetValues()
    {
        levelText.text = "LEVEL " + SaveManager.Instance.state.playerLevel;
        coinsText.text = SaveManager.Instance.state.coins.ToString();
        careerHighScoreText.text = "HIGHSCORE " + SaveManager.Instance.state.careerHighScore;
    }
}
