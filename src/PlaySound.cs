/*
 * Plays clip through SoundManager whenever the Button on the same object is clicked; Awake needs
 * that Button to be present.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaySound : MonoBehaviour {
    public AudioClip clip;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnBtnPressed);
    }

    private void OnBtnPressed()
    {
        Singleton<SoundManager>.Instance.PlayEffect(clip);
    }
}
