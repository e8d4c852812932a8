/*
 * Hides this GameObject whenever UIManager's game object is inactive, or at once through
 * DeactivateGo. DisableGo hides it after 10 seconds only if the player's speed is then above 1.
 * Disabling stops that pending timer.
 */
using UnityEngine;
using System.Collections;

public class DestroyNotInGame : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        if (!UIManager.instance.game.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
    }

    public void DisableGo()
    {
        StartCoroutine(DeactivateGoCo());
    }


    IEnumerator DeactivateGoCo()
    {
        yield return new WaitForSeconds(10);
        if (Player.instance.currentSpeed > 1)
        {
            gameObject.SetActive(false);
        }
    }

    public void DeactivateGo()
    {
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
}
