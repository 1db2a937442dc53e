/*
 * Level-select button that passes its id to the level screen when pressed and shows its selection
 * marker only when the selected index equals its id.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelBtn : MonoBehaviour
{
    public int id;
    public Image levelType;
    public Image levelState;
    public Text LevelID;
    public UILevel uiLevel;
    public Image selected;

    public void OnLevelPressed()
    {
        uiLevel.OnLevelPressed(id);
    }

    public void Refresh()
    {

    }

    public void OnSelectLevel(int index)
    {
        selected.gameObject.SetActive(index == id);
    }
}
