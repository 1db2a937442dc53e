/*
 * Reads a stored count for every AchievementType value from PlayerPrefs into a dictionary, keyed
 * by the enum's name, when Init is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementInfoManager : Singleton<AchievementInfoManager>
{
    protected Dictionary<AchievementType, int> achievementNum = new Dictionary<AchievementType, int>();

    /// <summary>
    /// 读取每种成就的已存数量
    /// </summary>
    public void Init()
    {
        foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
        {
            achievementNum[type] = PlayerPrefs.GetInt(type.ToString());
        }
    }
}
