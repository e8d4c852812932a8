/*
 * Hands the requested scene index to FadeManager to fade out and load.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour
{
    void Start()
    {
        
    }

    public void LoadSceneAtIndex(int sceneIndex)
    {
        FadeManager.instance.FadeOutToScene(sceneIndex);
    }
}
