/*
 * Fades the screen to black and then loads a scene. FadeOutToScene starts a coroutine that sets
 * the fade image's alpha to timer / fadeTime each frame and calls SceneManager.LoadScene once
 * fadeTime has passed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeManager : MonoBehaviour
{
    public static FadeManager instance;

    public Image fadeImage;
    public float fadeTime = 0.5f;

    void Awake()
    {
        instance = this;
    }

    public void FadeOutToScene(int index)
    {
        StartCoroutine(FadeOutCo(index));
    }

    /// <summary>
    /// Fades the full-screen image to black in real time, then loads the scene.
    /// </summary>
    IEnumerator FadeOutCo(int index)
    {
        fadeImage.gameObject.SetActive(true);
        float timer = 0;
        while (timer < fadeTime)
        {
            // Unscaled time lets the fade finish while Time.timeScale is 0. The last alpha set is
            // at least 1, so the screen is fully black before loading.
            timer += Time.unscaledDeltaTime;
            fadeImage.color = new Color(0f, 0f, 0f, timer / fadeTime);
            yield return null;
        }
        SceneManager.LoadScene(index);
    }
}
