// Stand-in for the platform's leaderboard service: keeps the best reported score and prints it.
using UnityEngine;

public class Leaderboard : MonoBehaviour
{
    public static Leaderboard instance;

    public int bestScore;

    void Awake()
    {
        instance = this;
    }

    public void ReportScore(int score)
    {
        if (score > bestScore)
        {
            bestScore = score;
        }
        Debug.Log("Leaderboard: score " + score + " reported");
    }

    public void ShowLeaderboard()
    {
        Debug.Log("Leaderboard: best score " + bestScore);
    }
}
