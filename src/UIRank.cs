/*
 * Builds a leaderboard of seven rows around the player's endless-mode score. RefreshPage loads the
 * rank list and score from the game state, SeekMyRank places the score in the list,
 * GetNearestRankInfos gathers neighbouring entries plus a "MY RANKING" entry into selectedRank,
 * and ShowRankInUI writes them to the row widgets. These three must run in that order, since each
 * reads the state the previous one set. The comparisons treat allRankInfo as ordered by ascending
 * score, highest last.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Zombie3D;

public class UIRank : BaseUI
{
    public UIRankInfo[] allRankUI;

    protected GameState gameState;
    protected List<RankInfo> allRankInfo;
    protected int score;
    protected List<RankInfo> selectedRank = new List<RankInfo>();
    /// <summary>
    /// -1 when the score is below the lowest entry, allRankInfo.Count when it is at or above the
    /// highest, otherwise an index set by BinarySearch.
    /// </summary>
    protected int myRank;
    /// <summary>
    /// Upper bound kept across recursive BinarySearch calls and restored when the search moves
    /// upward.
    /// </summary>
    protected int preMax;

    public override void RefreshPage(params int[] param)
    {
        this.gameState = GameApp.GetInstance().GetGameState();
        this.allRankInfo = gameState.GetAllRankInfo();
        this.score = gameState.endlessModeScore;

        SeekMyRank();
        GetNearestRankInfos();
        ShowRankInUI();

        GameApp.ShowAdAndVideo((int)page, (bool result, PushType adType, AdPlayResultCode code, int cdTime) =>
        {
        });
    }

    private int SeekMyRank()
    {
        if (score < allRankInfo[0].score)
        {
            myRank = -1;
        }
        else if (score >= allRankInfo[allRankInfo.Count - 1].score)
        {
            myRank = allRankInfo.Count;
        }
        else
        {
            BinarySearch(0, allRankInfo.Count - 1);
        }
        return myRank;
    }

    /// <summary>
    /// Narrows the range until its bounds are adjacent and straddle the score, then sets myRank to
    /// min, or to max on an exact match there. For scores 10, 20, 30, 40, 50 and a score of 35 the
    /// calls run (0,4), (0,2), (2,4), (2,3), and myRank becomes 2.
    /// </summary>
    private void BinarySearch(int min, int max)
    {
        if (min == max || min + 1 == max)
        {
            if (allRankInfo[min].score <= score && allRankInfo[max].score >= score)
            {
                myRank = min;
                if (allRankInfo[min].score == score)
                {
                    myRank = min;
                }
                else if (allRankInfo[max].score == score)
                {
                    myRank = max;
                }
                return;
            }
        }
        if (allRankInfo[max].score > score)
        {
            preMax = max;
            max = min + (max - min) / 2;
            BinarySearch(min, max);
            return;
        }
        min = max;
        max = preMax;
        BinarySearch(min, max);
    }

    private void GetNearestRankInfos()
    {
        selectedRank.Clear();
        // Below the lowest entry the player row is left out and the seven highest entries are
        // shown; the list needs at least seven entries here.
        if (myRank == -1)
        {
            for (int i = 0; i < 7; i++)
            {
                selectedRank.Add(allRankInfo[allRankInfo.Count - 7 + i]);
            }
            return;
        }

        // RankInfo does not override Equals, so Contains below compares by reference and this
        // entry never matches a list entry with the same score.
        selectedRank.Add(new RankInfo(score, "MY RANKING"));

        // Adds indexes myRank, myRank-1 and myRank-2 before the player and myRank+1 to myRank+3
        // after it, clamped to the list; Contains drops the repeats that clamping creates at the
        // ends.
        for (int i = 1; i <= 3; i++)
        {
            int preIndex = Mathf.Clamp(myRank - i + 1, 0, allRankInfo.Count - 1);
            int proIndex = Mathf.Clamp(myRank + i, 0, allRankInfo.Count - 1);
            if (!selectedRank.Contains(allRankInfo[preIndex]))
            {
                selectedRank.Insert(0, allRankInfo[preIndex]);
            }
            if (!selectedRank.Contains(allRankInfo[proIndex]))
            {
                selectedRank.Insert(selectedRank.Count, allRankInfo[proIndex]);
            }
        }

        // Near an end clamping leaves fewer than seven rows; isPre is true when the bottom was
        // reached, so entries past myRank+3 are appended, otherwise entries before myRank-2 are
        // prepended.
        if (selectedRank.Count < 7)
        {
            bool isPre = selectedRank[0].score <= allRankInfo[0].score;

            int index = isPre ? (myRank + 3) : (myRank - 2);
            int multi = isPre ? 1 : -1;
            int number = 1;
            while (selectedRank.Count < 7)
            {
                int proIndex = index + multi * number;
                if (isPre)
                {
                    selectedRank.Insert(selectedRank.Count, allRankInfo[proIndex]);
                }
                else
                {
                    selectedRank.Insert(0, allRankInfo[proIndex]);
                }
                number++;
            }
        }

    }

    /// <summary>
    /// Rows are filled from the end of selectedRank backwards, so allRankUI[0] holds the highest
    /// score and allRankUI must have no more rows than were selected. The first rank is 1 at either
    /// extreme, otherwise counted from the top, e.g. 100 entries with the last selected at index 95
    /// start at rank 5.
    /// </summary>
    private void ShowRankInUI()
    {
        int preRank = 0;
        if (myRank == allRankInfo.Count)
        {
            preRank = 1;
        }
        else if (myRank == -1)
        {
            preRank = 1;
        }
        else
        {
            int reverseIndex = allRankInfo.IndexOf(selectedRank[selectedRank.Count - 1]);
            preRank = allRankInfo.Count - reverseIndex;
        }
        for (int i = 0; i < allRankUI.Length; i++)
        {
            RankInfo rankInfo = selectedRank[selectedRank.Count - i - 1];
            // Highlights the player's own row, the "MY RANKING" entry added above.
            allRankUI[i].Init(preRank, rankInfo.name, rankInfo.score, rankInfo.name == "MY RANKING");
            preRank++;
        }
    }

    public override void OnKeyBackPressed()
    {
        Singleton<SoundManager>.Instance.PlayEffect(Singleton<ResourceConfigScript>.Instance.btnAudio);
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }
}

/// <summary>
/// Score and display name of one leaderboard row; the parameterless constructor leaves score 0 and
/// name null.
/// </summary>
public class RankInfo
{
    public int score;
    public string name;

    public RankInfo() { }

    public RankInfo(int _score, string _name)
    {
        score = _score;
        name = _name;
    }
}
