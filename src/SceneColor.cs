/*
 * Applies a colour theme chosen by index to the platform and player materials, the background
 * images, the iapImage entries and both camera backgrounds. Background sprites cycle on a separate
 * index. Start picks a random theme, SetScene steps instantly to the next theme, and ChangeColor
 * fades the platform and background colours to the next theme over one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneColor : MonoBehaviour
{
    public static SceneColor instance;
    public Material platformMaterial;
    public Material playerMaterial;
    public Image[] backgroundImage;
    public Image[] iapImage;
    public Sprite[] backgroundSprites;

    public Camera cam;
    public Camera menuCam;

    public Texture[] playerTextures;
    public Color[] platformColors;
    public Color[] backgroundColors;
    /// <summary>
    /// Current theme index into platformColors, backgroundColors and playerTextures; the last two
    /// must be at least as long as platformColors.
    /// </summary>
    public int index;
    public int startIndex;


    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        startIndex = Random.Range(0, platformColors.Length);
        index = startIndex;
        // SetScene advances before applying, so the first theme is the one after startIndex; with
        // four colours, a start of 3 wraps to 0.
        SetScene();
        // backgroundSpriteIndex is set after SetScene, so this first call advances from its default
        // of 0 and later calls advance from this random start.
        backgroundSpriteIndex = Random.Range(0, backgroundSprites.Length);
    }

    public void SetScene()
    {
        index++;
        if (index > platformColors.Length - 1)
        {
            index = 0;
        }
        platformMaterial.color = platformColors[index];
        playerMaterial.mainTexture = playerTextures[index];
        for (int i = 0; i < backgroundImage.Length; i++)
        {
            backgroundImage[i].color = backgroundColors[index];
        }

        for (int i = 0; i < iapImage.Length; i++)
        {
            iapImage[i].color = platformColors[index];
        }
        // Entry 1 keeps the theme colour with alpha set to 220/255, so iapImage needs at least two
        // entries.
        iapImage[1].color = new Color(iapImage[1].color.r, iapImage[1].color.g, iapImage[1].color.b, 220f / 255f);

        cam.backgroundColor = backgroundColors[index];
        menuCam.backgroundColor = backgroundColors[index];
        

        backgroundSpriteIndex++;
        if (backgroundSpriteIndex > backgroundSprites.Length - 1)
        {
            backgroundSpriteIndex = 0;
        }
        for (int i = 0; i < backgroundImage.Length; i++)
        {
            backgroundImage[i].sprite = backgroundSprites[backgroundSpriteIndex];
        }
    }

    public void ChangeColor()
    {
        StartCoroutine(ChangeColorCo());
    }

    private IEnumerator ChangeColorCo()
    {
        float timer = 0;
        // Shares index with SetScene, so a fade followed by SetScene moves two themes on. The fade
        // leaves the player texture, the sprites and the iapImage colours unchanged.
        Color prevColorBg = backgroundColors[index];
        Color prevColorPlatform = platformColors[index];
        index++;
        if (index > platformColors.Length - 1)
        {
            index = 0;
        }

        Color newColorBg = backgroundColors[index];
        Color newColorPlatform = platformColors[index];

        while (timer < 1)
        {
            timer += Time.deltaTime;
            // Color.Lerp clamps the ratio, so even when the last frame overshoots, the fade ends
            // exactly on the new colour.
            platformMaterial.color = Color.Lerp(prevColorPlatform, newColorPlatform, timer / 1);
            for (int i = 0; i < backgroundImage.Length; i++)
            {
                backgroundImage[i].color = Color.Lerp(prevColorBg, newColorBg, timer / 1);
            }
            cam.backgroundColor = Color.Lerp(prevColorBg, newColorBg, timer / 1);
            menuCam.backgroundColor = Color.Lerp(prevColorBg, newColorBg, timer / 1);
            yield return null;
        }
    }

    private int backgroundSpriteIndex;
}
