/*
 * Polls keys 2 to 4 each frame to play, pause or stop a pooled looping audio source, acting only
 * while a source is held.
 */
using UnityEngine;

public class AudioTest : MonoBehaviour {
    public AudioClip OneShotClip;
    public AudioClip LoopedClip;

    private PooledAudioSource _loopedSource;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // The else-if chain handles one key per frame, so a lower-numbered key wins when several
        // go down together.
        if (Input.GetKeyDown(KeyCode.Alpha1)) {
        } else if (Input.GetKeyDown(KeyCode.Alpha2)) {
            if (_loopedSource == null)
                return;
            
            _loopedSource.Play(0);
        } else if (Input.GetKeyDown(KeyCode.Alpha3)) {
            if (_loopedSource != null)
                _loopedSource.Pause();
        } else if (Input.GetKeyDown(KeyCode.Alpha4)) {
            if (_loopedSource != null)
                _loopedSource.Stop();
        }
    }
}
