using UnityEngine;

public class StartScence : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // The object survives the scene change to "Main", so it must not also exist in that scene.
        DontDestroyOnLoad(gameObject);
        Application.LoadLevel("Main");
    }

}
