/*
 * Sets Unity's target frame rate to FPS once, on Awake.
 */
using UnityEngine;

public class LockFramerate : MonoBehaviour
{
    public int FPS = 60;

    private void Awake()
    {
        Application.targetFrameRate = FPS;
    }
}
