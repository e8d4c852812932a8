// Stand-in for the device's share sheet: prints the message that would be shared.
using UnityEngine;

public class ShareManager : MonoBehaviour
{
    public static ShareManager instance;

    void Awake()
    {
        instance = this;
    }

    public void Share(int score)
    {
        Debug.Log("Share: My high score is " + score + "! Can you beat it?");
    }
}
