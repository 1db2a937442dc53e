/*
 * Holds the data for one reel row that ShowResult grants: the prize type, its amount, and for a
 * gun the weapon name.
 */
using Zombie3D;
using UnityEngine;

public class LotteryItemInfo : MonoBehaviour {
    [CNName("类型")]
    public LotteryType type;
    [CNName("数量")]
    public int num;

    [CNName("名称")]
    public string gunName;
}
