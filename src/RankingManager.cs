/*
 * Keeps a fixed-length leaderboard ordered by time, fastest first, and mirrors each entry into a
 * matching Text line. Start sorts the entries and draws them. SetScore inserts the player's run,
 * pushes slower entries down and drops the last one.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public struct RankList
{
    public string Name;
    public int Score;
    public float Time;
}

[Serializable]
public struct PlayerDammy
{
    public string Name;
    public int Score;
    public float Time;
}

public class RankingManager : MonoBehaviour
{
    public RankList[] rankList;
    public PlayerDammy player;

    public Text[] top5RankText;

    public InputField input;

    public Button enterButton;
    void Start()
    {
        Array.Sort(rankList, (a, b) => a.Time.CompareTo(b.Time));
        for (int i = 0; i < rankList.Length; i++)
        {
            top5RankText[i].text = (i + 1) + "  " + rankList[i].Name + "  " + rankList[i].Score + "  " +
                                   rankList[i].Time + "Sec";
        }
    }

    void Update()
    {

    }

    public void SetScore()
    {
        player.Name = input.text;

        int setIndex = -1;

        enterButton.interactable = false;

        // Finds the first entry strictly slower than the player, so a tie places the player below
        // the existing entry. With times 10, 20, 30 and a player time of 15, setIndex is 1 and the
        // list becomes 10, 15, 20.
        for (int i = 0; i < rankList.Length; i++)
        {
            if (player.Time < rankList[i].Time)
            {
                setIndex = i;
                break;
            }
        }

        // If no entry is slower, the player gets no place and the button stays disabled.
        if (setIndex < 0)
        {
            return;
        }

        for (int i = rankList.Length - 1; i > setIndex; i--)
        {
            rankList[i] = rankList[i - 1];
            top5RankText[i].text = (i + 1) + "  " + rankList[i].Name + "  " + rankList[i].Score + "  " +
                                   rankList[i].Time + "Sec";
        }

        rankList[setIndex].Name = player.Name;
        rankList[setIndex].Score = player.Score;
        rankList[setIndex].Time = player.Time;

        top5RankText[setIndex].text = (setIndex + 1) + "  " + rankList[setIndex].Name + "  " +
                                      rankList[setIndex].Score + "  " + rankList[setIndex].Time + "Sec";
    }
}
