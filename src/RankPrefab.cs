using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Track marker of a better tournament player.
/// </summary>
public class RankPrefab : MonoBehaviour
{
    public int rank;
    public Text rankText;
    public Text nameText;

    public void SetRank(int rank, string name, int carid)
    {
        this.rank = rank;
        rankText.text = "#" + rank;
        nameText.text = name;
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
