/*
 * Deactivate hides this GameObject after waiting time seconds, 3 by default, of scaled game time.
 */
using UnityEngine;
using System.Collections;

public class DeactivatePlatform : MonoBehaviour
{
    public int time = 3;

    void Start()
    {

    }

    public void Deactivate()
    {
        StartCoroutine(DestroyPlatform());
    }

    IEnumerator DestroyPlatform()
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
}
