/*
 * Spawns the chosen vehicle prefab when enabled and points the follow camera and the background
 * scroller at it. For any vehicle past the first, it runs a boost sequence that stops the run,
 * counts a bonus score up on screen and then raises the time scale. SpawnPlayer creates a
 * replacement vehicle for a second chance, and OnWinLose detaches the camera at the end of a run.
 * It also holds the once-per-run rank-up flag and its particle effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{

    public static PlayerManager instance;
    public SmoothCameraFollow cameraFollow;
    public BGScroller bgScroller;
    public GameObject[] characters;
    public int characterSelected;
    /// <summary>
    /// Must be true before a vehicle is instantiated for Player.OnEnable to start the invincible
    /// respawn; OnEnable clears it for each fresh run.
    /// </summary>
    public bool oneMoreChance;

    [Header("Boost")]
    public GameObject speedLines;
    public bool boost;
    public PulsateGameObj pulsate;

    public GameObject boostScore;
    public Text boostScoreText;

    [Header("Rank")]
    public GameObject rankParticles;
    public bool isRankUp;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        boostScore.SetActive(false);
        oneMoreChance = false;
        pulsate.enabled = false;
        isRankUp = false;

        // A trial vehicle from the selection screen takes precedence over the saved choice.
        if (CharacterSelection.instance.tryVehicle)
        {
            characterSelected = CharacterSelection.instance.index;
        }
        else
        {
            characterSelected = SaveManager.Instance.state.characterSelected;
        }

        GameObject go;

        // Until the tutorial is finished, the first vehicle is forced; this also skips the boost,
        // because characterSelected becomes 0.
        if (SaveManager.Instance.state.tutorialScreen)
        {
            go = Instantiate(characters[characterSelected], transform.position, Quaternion.identity);
        }
        else
        {
            characterSelected = 0;
            go = Instantiate(characters[0], transform.position, Quaternion.identity);
        }

        cameraFollow.target = go.transform;
        cameraFollow.enabled = true;
        bgScroller.Initialize();

        speedLines.SetActive(false);
        rankParticles.SetActive(false);

        if(characterSelected > 0)
        StartCoroutine(Boost());
        
    }

    private IEnumerator Boost()
    {
        yield return new WaitForSeconds(1.5f);

        boostScore.SetActive(true);
        AudioManager.instance.PlayBoostSound();
        Player.instance.currentSpeed = 0;
        bgScroller.lerpTime = 6;
        speedLines.SetActive(true);
        // The bonus is 100 per vehicle index, e.g. index 3 counts from 0 to 300 over four scaled
        // seconds. The counter only updates the text; AddScore adds the real points afterwards.
        int newScore = characterSelected * 100;
        int scoreCount = 0;
        float timer = 0;
        while (timer < 4)
        {
            timer += Time.deltaTime;

            scoreCount = (int)Mathf.Lerp(0, newScore, timer / 4);
            LevelManager.instance.scoreText.text = scoreCount.ToString();
            boostScoreText.text = scoreCount.ToString();
            yield return null;
        }

        Player.instance.currentSpeed = Player.instance.moveSpeed;
        bgScroller.lerpTime = 0;
        speedLines.SetActive(false);

        // Passes characterSelected * 4 times perScoreTimeScaleIncrement, e.g. 12 increments for
        // index 3.
        LevelManager.instance.SetTimeScale(characterSelected * 4 * LevelManager.instance.perScoreTimeScaleIncrement);
        LevelManager.instance.AddScore(characterSelected * 100);
        AudioManager.instance.PlayCoolSound();

        yield return new WaitForSeconds(1.5f);
        boostScore.SetActive(false);
    }

    public void SpawnPlayer(Vector3 pos)
    {
       // Set before Instantiate, because the new Player reads it in OnEnable during that call.
       oneMoreChance = true;
       GameObject go = Instantiate(characters[characterSelected], pos, Quaternion.identity);
       cameraFollow.target = go.transform;
       cameraFollow.enabled = true;
       bgScroller.Initialize();
    }

    public void OnWinLose()
    {
        cameraFollow.enabled = false;
        bgScroller.lerpTime = 0;
    }

    public void RankParticlesDisable()
    {
        rankParticles.SetActive(true);
        // isRankUp stops later rank markers from replaying the effect; the particles hide after
        // six seconds.
        isRankUp = true;
        StartCoroutine(RankupDisableGo());
    }

    private IEnumerator RankupDisableGo()
    {
        yield return new WaitForSeconds(6f);
        rankParticles.SetActive(false);
    }
}
