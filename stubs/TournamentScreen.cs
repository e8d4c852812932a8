// Stand-in for the tournament server: a board of other players read from TournamentPlayers.txt
// (name, score and vehicle a line), kept in memory. The player's entry is the saved high score.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class TournamentScreen : MonoBehaviour
{
    [System.Serializable]
    public class Entry
    {
        public int rank;
        public string name;
        public int finalscore;
        public int carid;
    }

    public static TournamentScreen instance;

    /// <summary>
    /// Best first.
    /// </summary>
    public List<Entry> globalPlayers = new List<Entry>();
    /// <summary>
    /// 0 while the player has no entry.
    /// </summary>
    public int playerRank;

    Entry player;

    void Awake()
    {
        instance = this;
        foreach (string line in File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "TournamentPlayers.txt")))
        {
            string[] fields = line.Split('\t');
            globalPlayers.Add(new Entry { name = fields[0], finalscore = int.Parse(fields[1]), carid = int.Parse(fields[2]) });
        }
        Rank();
    }

    public void TournamentSave()
    {
        if (player == null)
        {
            player = new Entry { name = LocalizationManager.you };
            globalPlayers.Add(player);
        }
        player.finalscore = SaveManager.Instance.state.careerHighScore;
        player.carid = SaveManager.Instance.state.characterSelected;
        Rank();
        StartCoroutine(AnswerCo());
    }

    void Rank()
    {
        globalPlayers.Sort((a, b) => b.finalscore.CompareTo(a.finalscore));
        for (int i = 0; i < globalPlayers.Count; i++)
        {
            globalPlayers[i].rank = i + 1;
        }
        playerRank = player != null ? player.rank : 0;
    }

    /// <summary>
    /// The server answers a moment later.
    /// </summary>
    IEnumerator AnswerCo()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        GameOver.instance.SubmissionInfo(LocalizationManager.scoreSubmittedTrackYourRankingOnMainMenu);
    }
}
