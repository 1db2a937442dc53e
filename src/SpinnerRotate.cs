/*
 * Turns the object in fixed steps: every 0.1 s of wall-clock time it advances one of Segments
 * positions, each 360 / Segments degrees.
 */
using System;
using UnityEngine;

public class SpinnerRotate : MonoBehaviour
{

    public int Segments = 12;

    private int interval;
    private int rotation;
    private DateTime nextFrame;

    // Use this for initialization
    void Start()
    {
        // Integer division: 12 segments give 30°, while 7 give 51°, so one full cycle then totals
        // 357°.
        interval = 360 / Segments;
    }

    // Update is called once per frame
    void Update()
    {
        // nextFrame starts at DateTime.MinValue, so the first Update steps at once; DateTime.Now
        // ignores Time.timeScale.
        if (DateTime.Now >= nextFrame)
        {
            nextFrame = DateTime.Now.AddSeconds(0.1);
            rotation = (rotation + 1) % Segments;
            this.transform.localRotation = Quaternion.AngleAxis(rotation * interval, Vector3.back);
        }
    }
}
