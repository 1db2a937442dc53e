using System;
using System.CodeDom;
using LitJson;
using UnityEngine;

using System.Security.Cryptography;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

/// <summary>
/// Reward entry per level; dia and probability are kept as strings.
/// </summary>
public class ArenaRewardInGame
{
    public int lv;
    public int cash;
    public string dia;
    public string probability;
}
