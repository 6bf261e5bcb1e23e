/*
 * Switches the MeshFilter between a before-hit and an after-hit mesh; Swap also plays the sound
 * effect, and ResetModel restores the original mesh silently.
 */
using UnityEngine;

public class SwapModels : MonoBehaviour
{
    public Mesh BeforeHit;
    public Mesh AfterHit;
    public PooledAudioResource SoundEffect;
    public void Start()
    {
        GetComponent<MeshFilter>().mesh = BeforeHit;
    }
    public void Swap()
    {
        GetComponent<MeshFilter>().mesh = AfterHit;
        AudioManager.Instance.PlayOneShot(SoundEffect);
    }
    public void ResetModel()
    {
        GetComponent<MeshFilter>().mesh = BeforeHit;
    }
}
