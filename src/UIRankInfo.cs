/*
 * Leaderboard row widget: Init writes rank, name and score as text and switches the three
 * highlight objects on or off together, which UIRank uses to mark the player's own row.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRankInfo : MonoBehaviour
{
    public GameObject dian;
    public GameObject select1;
    public GameObject select2;
    public Text rank;
    public Text username;
    public Text score;

    public void Init(int _rank, string _username, int _score, bool isSelect)
    {
        this.rank.text = _rank.ToString();
        this.username.text = _username;
        this.score.text = _score.ToString();

        dian.SetActive(isSelect);
        select1.SetActive(isSelect);
        select2.SetActive(isSelect);
    }
}
