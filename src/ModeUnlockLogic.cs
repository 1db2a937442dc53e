/*
 * Shows the NEW tag in Awake when the mode's PlayerPrefs flag is 1, then clears it;
 * ModeSelect.RefreshNew reads the same key, so whichever runs first consumes the flag.
 */
using UnityEngine;
using Zombie3D;

public class ModeUnlockLogic : MonoBehaviour {

    public GameObject imageNew;

    public GameMode mode;

    private void Awake()
    {
        bool isNew = PlayerPrefs.GetInt(mode.ToString(), 0) == 1;
        if (isNew)
        {
            imageNew.SetActive(true);
            PlayerPrefs.SetInt(mode.ToString(), 0);
            PlayerPrefs.Save();
        }
    }
}
